/*
 * Creates the objects, components and field links the game scripts read, with everything inactive
 * until Activate switches the root objects on. Root records each root object as it is made, and
 * Prefab puts every template under the hidden Prefabs root, so no template is ever active in
 * hierarchy. The canvas is built before the tower, because the brick template needs the combos
 * spot inside the game window, yet it is appended to the root list last, so it is switched on
 * last. Afterwards Program reads the public fields: Player and PlayerCollider for contacts, Tower
 * for brick counts, Skybox, Windows and Tips for the screen, and Prefabs to tell templates apart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds the one scene that the scripts expect, the way the scene file wires it: everything
    /// inactive, wired, then activated in order. Art is a blank placeholder named after what it
    /// stands for.
    /// </summary>
    public class Scene
    {
        /// <summary>
        /// Inactive holder of every template; Program's InScene compares an object's root against
        /// it.
        /// </summary>
        public GameObject Prefabs;
        public Transform Player;
        /// <summary>
        /// The player's collider, which Program passes as the other party of every contact it
        /// sends.
        /// </summary>
        public BoxCollider PlayerCollider;
        /// <summary>
        /// Parent of the bricks; Program counts only its direct children.
        /// </summary>
        public Transform Tower;
        public Skybox Skybox;
        public UIWindow[] Windows;
        public UITip[] Tips;

        /// <summary>
        /// Root objects in creation order: Loading, ADControl, SoundControl, Player, Main Camera,
        /// Ground, Tower, PassLines, then the canvas, added at the end of Build.
        /// </summary>
        private readonly List<GameObject> roots = new List<GameObject>();

        public void Activate()
        {
            // Roots are switched on one at a time in list order, so each root becomes active
            // before the ones that follow it.
            foreach (GameObject go in roots)
            {
                go.SetActive(true);
            }
        }

        public void Build()
        {
            Prefabs = new GameObject("Prefabs");
            // Prefabs is never added to roots, so Activate leaves it off and all its children stay
            // inactive in hierarchy.
            Prefabs.SetActive(false);

            // 1. Loading
            GameObject loading = Root("Loading");
            GameObject startButton = Child(loading, "StartButton", true);
            // The start button starts hidden.
            startButton.SetActive(false);
            StartGame startGame = loading.AddComponent<StartGame>();
            startGame.startObj = startButton;
            List<List<string>> rows = ReadRows();
            startGame._skinConfig = new SkinConfig();
            startGame._skinConfig.ResetData(rows);
            SkinImageConfig images = new SkinImageConfig { listSkinImage = new List<Sprite>() };
            PlayerModeListConfig models = new PlayerModeListConfig { playerModeList = new List<GameObject>() };
            // Each row needs at least four cells; cell 1 names the skin sprite and cell 3 the
            // model template. A row "a,b,c,d" gives sprite "b" and model "d". Both lists keep the
            // table's row order, so index i in each comes from row i.
            foreach (List<string> row in rows)
            {
                images.listSkinImage.Add(new Sprite { name = row[1] });
                GameObject model = Prefab(row[3], true);
                // Every model template gets an Animator of its own, like the player's Body.
                model.AddComponent<Animator>();
                models.playerModeList.Add(model);
            }
            startGame._skinImageConfig = images;
            startGame._playerModeListConfig = models;

            // 2. ADControl
            Root("ADControl").AddComponent<ADControl>();

            // 3. SoundControl: one source and a blank clip in each clip field.
            GameObject sound = Root("SoundControl");
            sound.AddComponent<AudioSource>();
            SoundControl soundControl = sound.AddComponent<SoundControl>();
            foreach (FieldInfo field in typeof(SoundControl).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.FieldType == typeof(AudioClip))
                {
                    // Each public AudioClip field gets a clip named after the field and 0.5 s
                    // long, so the Clips line prints field names, and the source reports isPlaying
                    // for 0.5 s of game time after each play.
                    field.SetValue(soundControl, new AudioClip { name = field.Name, length = 0.5f });
                }
            }

            // 4. Player
            GameObject player = Root("Player");
            player.tag = "player";
            GameObject body = Child(player, "Body");
            body.AddComponent<Animator>();
            GameObject modelPos = Child(player, "ModelPos");
            player.AddComponent<Rigidbody>();
            // Kept in PlayerCollider for Touch.
            PlayerCollider = player.AddComponent<BoxCollider>();
            PlayerControl playerControl = player.AddComponent<PlayerControl>();
            playerControl.playPos = new Vector3(0, 0.5f, 0);
            playerControl.playerBody = body;
            player.AddComponent<PlayerModeSystem>().playerModePos = modelPos.transform;
            // The player starts at its play position, (0, 0.5, 0).
            player.transform.position = playerControl.playPos;
            Player = player.transform;

            // 5. Main Camera
            GameObject cameraObj = Root("Main Camera");
            // With this tag, Camera.main returns this camera once its object is active and the
            // camera is enabled.
            cameraObj.tag = "MainCamera";
            Camera camera = cameraObj.AddComponent<Camera>();
            Skybox = cameraObj.AddComponent<Skybox>();
            CameraControl cameraControl = cameraObj.AddComponent<CameraControl>();
            cameraControl.cameraPos = new Vector3(0, 3, -10);
            cameraControl.player = Player;
            cameraControl.moveSpeed = 5;
            // The camera starts at its own cameraPos, (0, 3, -10).
            cameraObj.transform.position = cameraControl.cameraPos;
            GameObject sky = Child(cameraObj, "Sky");

            // 6. Ground and themes
            GameObject ground = Root("Ground");
            cameraControl.loadTransform = ground.transform;
            GameObject particlePos = Child(ground, "ParticlePos");
            ThemeSystem theme = ground.AddComponent<ThemeSystem>();
            theme._skyBox = Skybox;
            theme.loadPos = ground.transform;
            theme.particlePos = particlePos.transform;
            theme.skyboxMaterials = new List<Material>();
            theme.loadPrefabs = new List<GameObject>();
            theme.particlePrefabs = new List<GameObject>();
            GameObject pendant = Prefab("Pendant", true);
            // i runs from 1 to 5 over SceneType values, so index k in each list holds theme
            // (SceneType)(k + 1). Each theme gets a skybox material, a board template, and a
            // particle template, all named after it. The board has a collider, LoadCollision, and
            // a PandentCreate that shares the one Pendant template.
            for (int i = 1; i <= 5; i++)
            {
                string sceneName = ((SceneType)i).ToString();
                theme.skyboxMaterials.Add(new Material { name = sceneName });
                GameObject board = Prefab(sceneName, true);
                board.AddComponent<BoxCollider>();
                board.AddComponent<LoadCollision>();
                PandentCreate pandentCreate = board.AddComponent<PandentCreate>();
                pandentCreate.pandent = new GameObject[] { pendant };
                pandentCreate.localScale = Vector3.one;
                theme.loadPrefabs.Add(board);
                theme.particlePrefabs.Add(Prefab(sceneName, true));
            }

            // 9. Canvas (built before the tower, whose bricks point at the combos spot)
            GameObject canvasObj = new GameObject("Canvas", typeof(RectTransform));
            canvasObj.SetActive(false);
            Canvas canvas = canvasObj.AddComponent<Canvas>();
            // The reference resolution matches the 720 × 1280 screen the engine reports.
            canvasObj.AddComponent<CanvasScaler>().referenceResolution = new Vector2(720, 1280);
            UIManager uiManager = canvasObj.AddComponent<UIManager>();
            // BuildWindows fills Windows and Tips, so it must run before they are handed to
            // UIManager; it returns the combos spot the brick template needs.
            GameObject combos = BuildWindows(canvasObj);
            uiManager.uiWindow = Windows;
            uiManager.uiTip = Tips;

            // 7. Tower
            GameObject tower = Root("Tower");
            // The tower stands at z = 10.
            tower.transform.position = new Vector3(0, 0, 10);
            Tower = tower.transform;
            CentralPosition central = tower.AddComponent<CentralPosition>();
            central.skyboxObj = sky.transform;
            central._canvas = canvas;
            central._mainCamera = camera;
            // BuildBrick returns the inactive Brick template, wired to the combos spot inside the
            // game window.
            central.brickObj = BuildBrick(combos.transform);

            // 8. Pass lines
            GameObject passLine = Prefab("PassLine", false);
            passLine.AddComponent<BoxCollider>();
            PassLineTrigger trigger = passLine.AddComponent<PassLineTrigger>();
            trigger.lineObj = Child(passLine, "lineObj");
            trigger.scoreLineObj = Child(passLine, "scoreLineObj");
            trigger.scoreLineObj.SetActive(false);
            // CreatePassLine, on its own root, holds the pass line template.
            Root("PassLines").AddComponent<CreatePassLine>().passLinePrefab = passLine;

            // The canvas wakes last.
            roots.Add(canvasObj);
        }

        private GameObject BuildBrick(Transform combos)
        {
            // Each particle template carries DestroyGameObject.
            GameObject kung = Prefab("particle_kung", true);
            kung.AddComponent<DestroyGameObject>();
            GameObject xingxing = Prefab("particle_xingxing", true);
            xingxing.AddComponent<DestroyGameObject>();
            // An inactive UI template holding its own combos text; Top's CrossWiseCollision gets
            // it along with both particles and the combos spot.
            GameObject scoreUI = Prefab("ScoreCombos", false, true);
            scoreUI.AddComponent<ShowScoreCombos>().combosText = AddText(scoreUI, "combosText");

            GameObject model = Prefab("BrickModel", true);
            GameObject top = Child(model, "Top");
            // Top sits 0.4 above the model's origin and Side sits at it; each has its own box
            // collider and collision script.
            top.transform.localPosition = new Vector3(0, 0.4f, 0);
            top.AddComponent<BoxCollider>();
            CrossWiseCollision cross = top.AddComponent<CrossWiseCollision>();
            cross.particle_kung = kung;
            cross.particle_xingxing = xingxing;
            cross.combosPos = combos;
            cross._scoreUIPre = scoreUI;
            GameObject side = Child(model, "Side");
            side.AddComponent<BoxCollider>();
            side.AddComponent<LengthWaysCollision>();

            GameObject gem = Prefab("Jewel", true);
            gem.AddComponent<BoxCollider>();
            // The Jewel template carries a collider and JewelTrigger; BrickRotate holds it
            // together with jewelPos.
            gem.AddComponent<JewelTrigger>();

            GameObject brick = Prefab("Brick", false);
            GameObject jewelPos = Child(brick, "jewelPos");
            // jewelPos lies at (0, 0.8, -10) relative to the brick.
            jewelPos.transform.localPosition = new Vector3(0, 0.8f, -10);
            BrickRotate rotate = brick.AddComponent<BrickRotate>();
            rotate.rotateSpeed = 40;
            rotate.jewelPos = jewelPos.transform;
            rotate.jewelPrefab = gem;
            rotate.brickMessage = new BrickMessage[5];
            // One BrickMessage per theme, SceneType 1 to 5, each with 16 model slots that all hold
            // the same BrickModel template, so any slot gives the same model.
            for (int i = 0; i < 5; i++)
            {
                GameObject[] models = new GameObject[16];
                for (int j = 0; j < models.Length; j++)
                {
                    models[j] = model;
                }
                rotate.brickMessage[i] = new BrickMessage { type = (SceneType)(i + 1), brickPrefab = models };
            }
            return brick;
        }

        /// <summary>
        /// The four windows and the four tips under the canvas; returns the combos spot.
        /// </summary>
        private GameObject BuildWindows(GameObject canvas)
        {
            // Each window is an inactive UI child of the canvas named after its ID; its script's
            // fields point at texts and marks built inside it.
            UIWindow main = Window(canvas, UIWindowID.MainWindow);
            UIMainWindow mainWindow = main.gameObject.AddComponent<UIMainWindow>();
            mainWindow.heighestScore = AddText(main.gameObject, "heighestScore");
            mainWindow.jewelText = AddText(main.gameObject, "jewelText");
            mainWindow.closeObj = Mark(main.gameObject, "closeObj");
            // The close mark starts hidden.
            mainWindow.closeObj.SetActive(false);
            mainWindow.freeJewel = Mark(main.gameObject, "freeJewel");

            UIWindow game = Window(canvas, UIWindowID.GameWindow);
            UIGameWindow gameWindow = game.gameObject.AddComponent<UIGameWindow>();
            gameWindow.scoreCur = AddText(game.gameObject, "scoreCur");
            GameObject revive = Child(game.gameObject, "revive", true);
            // The revive group starts hidden and so does its text; UIRevive drives the ring image
            // inside it.
            revive.SetActive(false);
            revive.AddComponent<UIRevive>().reviveImage = AddImage(revive, "reviveRing");
            gameWindow.revive = revive;
            gameWindow.reviveImage = Mark(revive, "reviveImage");
            gameWindow.reviveText = Child(revive, "reviveText", true);
            gameWindow.reviveText.SetActive(false);
            // The combos spot sits inside the game window, which is why Build needs the windows
            // before the tower.
            GameObject combos = Child(game.gameObject, "Combos", true);

            UIWindow result = Window(canvas, UIWindowID.ResultWindow);
            UIResultWindow resultWindow = result.gameObject.AddComponent<UIResultWindow>();
            resultWindow.scoreCur = AddText(result.gameObject, "scoreCur");
            resultWindow.heigestScore = AddText(result.gameObject, "heigestScore");

            UIWindow skin = Window(canvas, UIWindowID.SkinWindow);
            GameObject skinObj = skin.gameObject;
            UISkinWindow skinWindow = skinObj.AddComponent<UISkinWindow>();
            skinWindow.jewelText = AddText(skinObj, "jewelText");
            skinWindow.countDownText = AddText(skinObj, "countDownText");
            skinWindow.freeJewelObj = Mark(skinObj, "freeJewelObj");
            skinWindow.baffle = Mark(skinObj, "baffle");

            // The skin item template is inactive; SkinGroup on playerSkinObj holds it as
            // itemPrefab.
            GameObject item = Prefab("SkinItem", false, true);
            SkinItem skinItem = item.AddComponent<SkinItem>();
            skinItem.skinIcon = AddImage(item, "skinIcon");
            skinItem.selectImage = Mark(item, "selectImage");
            skinItem.hideBroad = Mark(item, "hideBroad");
            skinItem.price = AddText(item, "price");
            skinWindow.playerSkinObj = Child(skinObj, "playerSkinObj", true);
            skinWindow.playerSkinObj.AddComponent<SkinGroup>().itemPrefab = item;
            skinWindow.playerSkinObj_hide = Child(skinObj, "playerSkinObj_hide", true);
            // The skin list starts shown with its _hide twin hidden.
            skinWindow.playerSkinObj_hide.SetActive(false);

            GameObject themeItemObj = Prefab("ThemeItem", false, true);
            ThemeItem themeItem = themeItemObj.AddComponent<ThemeItem>();
            themeItem.selectImage = Mark(themeItemObj, "selectImage");
            themeItem.themeIcon = AddImage(themeItemObj, "themeIcon");
            // Five icon sprites named after SceneType 1 to 5, in that order.
            themeItem.iconSprites = new Sprite[5];
            for (int i = 0; i < 5; i++)
            {
                themeItem.iconSprites[i] = new Sprite { name = ((SceneType)(i + 1)).ToString() };
            }
            skinWindow.themeObj = Child(skinObj, "themeObj", true);
            ThemeGroup themeGroup = skinWindow.themeObj.AddComponent<ThemeGroup>();
            themeGroup.themeItemObj = themeItemObj;
            themeGroup.count = 5;
            // The theme list starts hidden while its _hide twin stays shown, the reverse of the
            // skin pair.
            skinWindow.themeObj.SetActive(false);
            skinWindow.themeObj_hide = Child(skinObj, "themeObj_hide", true);

            // The order here is the order PrintScreen prints windows and the order UIManager
            // receives them.
            Windows = new UIWindow[] { main, game, result, skin };
            // Built in this order, so tips print in it too.
            Tips = new UITip[]
            {
                Tip(canvas, UITipID.JewelNotEnough),
                Tip(canvas, UITipID.BuySuccess),
                Tip(canvas, UITipID.ExitGame),
                Tip(canvas, UITipID.FreeJewel),
            };
            return combos;
        }

        private static UIWindow Window(GameObject canvas, UIWindowID id)
        {
            // The object takes its ID's name, so a printed panel line starts with the enum name;
            // it starts inactive.
            GameObject go = Child(canvas, id.ToString(), true);
            go.SetActive(false);
            UIWindow window = go.AddComponent<UIWindow>();
            window.windowID = id;
            return window;
        }

        private static UITip Tip(GameObject canvas, UITipID id)
        {
            GameObject go = Child(canvas, id.ToString(), true);
            go.SetActive(false);
            UITip tip = go.AddComponent<UITip>();
            tip.tipID = id;
            // The BuySuccess tip gets MessageTipShow with a skin icon; each of the other three
            // gets MessageTips with a jewel text.
            if (id == UITipID.BuySuccess)
            {
                go.AddComponent<MessageTipShow>().skinIcon = AddImage(go, "skinIcon");
            }
            else
            {
                go.AddComponent<MessageTips>().jewelText = AddText(go, "jewelText");
            }
            return tip;
        }

        private GameObject Root(string name)
        {
            GameObject go = new GameObject(name);
            // The object stays inactive until Activate, and it has no parent.
            go.SetActive(false);
            roots.Add(go);
            return go;
        }

        private GameObject Prefab(string name, bool active, bool ui = false)
        {
            GameObject go = Child(Prefabs, name, ui);
            // The flag sets only the object's own state; under the inactive Prefabs root it is
            // never active in hierarchy.
            go.SetActive(active);
            return go;
        }

        private static GameObject Child(GameObject parent, string name, bool ui = false)
        {
            // UI objects get a RectTransform. After parenting, the local position, rotation and
            // scale are reset, so the child sits at its parent's origin with unit scale.
            GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            go.transform.SetParent(parent.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            return go;
        }

        private static Text AddText(GameObject parent, string name)
        {
            Text text = Child(parent, name, true).AddComponent<Text>();
            // Starts empty, so the panel prints "name=" until the game writes text.
            text.text = "";
            return text;
        }

        private static Image AddImage(GameObject parent, string name)
        {
            return Child(parent, name, true).AddComponent<Image>();
        }

        /// <summary>
        /// A mark that the screen shows while it is active: a blank image.
        /// </summary>
        private static GameObject Mark(GameObject parent, string name)
        {
            // Being an enabled image, the mark appears in its panel's line under its own name
            // whenever it is active.
            return AddImage(parent, name).gameObject;
        }

        /// <summary>
        /// The skin table: one row a line, cells split on commas.
        /// </summary>
        private static List<List<string>> ReadRows()
        {
            List<List<string>> rows = new List<List<string>>();
            // The path is relative to the program's base directory; File.ReadAllLines throws when
            // the file or folder is missing, which stops Build.
            string path = Path.Combine(AppContext.BaseDirectory, "Config", "SkinConfig.csv");
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim().Length > 0)
                {
                    // Only the whole line is trimmed, so "a, b" keeps the space in " b"; there is
                    // no quoting, so every comma splits a cell, and blank or all-space lines are
                    // dropped.
                    rows.Add(new List<string>(line.Trim().Split(',')));
                }
            }
            return rows;
        }
    }
}
