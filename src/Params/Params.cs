/*
 * Base for typed value holders. Every getter is virtual and throws NotImplementedException, so a
 * subclass overrides only the accessors for the type it carries, and calling any other getter
 * fails at run time.
 */
using System;
using UnityEngine;
namespace Params
{
    public abstract class Params
    {
        public virtual int GetInt()
        {
            throw new NotImplementedException();
        }
        public virtual bool GetBool()
        {
            throw new NotImplementedException();
        }
        public virtual string GetString()
        {
            throw new NotImplementedException();
        }
        public virtual Vector3 GetVector3()
        {
            throw new NotImplementedException();
        }
        public virtual object Getobject()
        {
            throw new System.NotImplementedException();
        }
        public virtual Action GetDel()
        {
            throw new System.NotImplementedException();
        }
        public virtual Sprite GetSprite()
        {
            throw new NotImplementedException();
        }
    }
}
