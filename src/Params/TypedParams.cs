/*
 * Wraps single values of several types in Params objects so they can travel through one common
 * parameter type. The Factory.Create overloads choose the wrapper from the argument's static type.
 * Each wrapper stores the value in AbsParams<T>.mVal and overrides only the getter for its own
 * type.
 */
using System;
using UnityEngine;

// 传参
namespace Params
{
    public static class Factory
    {
        public static Param_int Create(int t)
        {
            return new Param_int(t);
        }

        public static Param_bool Create(bool t)
        {
            return new Param_bool(t);
        }

        public static Param_string Create(string t)
        {
            return new Param_string(t);
        }

        public static Param_Vector3 Create(Vector3 t)
        {
            return new Param_Vector3(t);
        }

        /// <summary>
        /// Overload resolution picks this one only when no more specific overload fits, e.g. for a
        /// double or for a value typed as object.
        /// </summary>
        public static Param_object Create(object t)
        {
            return new Param_object(t);
        }

        public static Param_del Create(Action t)
        {
            return new Param_del(t);
        }

        public static Param_Sprite Create(Sprite t)
        {
            return new Param_Sprite(t);
        }
    }

    /// <summary>
    /// Generic base that holds the value; the getters the subclasses override come from the Params
    /// base class.
    /// </summary>
    public class AbsParams<T> : Params
    {
        /// <summary>
        /// Public, so callers can read or replace the value directly as well as through the getter.
        /// </summary>
        public T mVal = default(T);

        public AbsParams(T i)
        {
            this.mVal = i;
        }
    }


    public class Param_int : AbsParams<int>
    {
        public Param_int(int t) : base(t)
        {
        }

        public override int GetInt()
        {
            return this.mVal;
        }

    }

    public class Param_bool : AbsParams<bool>
    {
        public Param_bool(bool t) : base(t)
        {
        }

        public override bool GetBool()
        {
            return this.mVal;
        }
    }

    public class Param_string : AbsParams<string>
    {
        public Param_string(string t) : base(t)
        {
        }

        public override string GetString()
        {
            return this.mVal;
        }
    }

    public class Param_Vector3 : AbsParams<Vector3>
    {
        public Param_Vector3(Vector3 t) : base(t)
        {
        }

        public override Vector3 GetVector3()
        {
            return this.mVal;
        }
    }

    public class Param_object : AbsParams<object>
    {
        public Param_object(object t) : base(t)
        {
        }

        /// <summary>
        /// Returns the stored reference itself.
        /// </summary>
        public override object Getobject()
        {
            return this.mVal;
        }
    }

    public class Param_del : AbsParams<Action>
    {
        public Param_del(Action t) : base(t)
        {
        }

        public override Action GetDel()
        {
            return this.mVal;
        }
    }

    public class Param_Sprite : AbsParams<Sprite>
    {
        public Param_Sprite(Sprite t) : base(t)
        {
        }

        public override Sprite GetSprite()
        {
            return this.mVal;
        }
    }
}
