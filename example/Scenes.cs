// The scenes the example opens, built in code from the game's classes and wired as the
// Inspector would wire them.
using System;
using System.Collections.Generic;
using System.Reflection;
using Spine.Unity;
using Stubs.Server;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The objects Level&lt;T&gt; builds, kept so callers can reach the manager, the win object and
    /// every piece and slot after the scene is made.
    /// </summary>
    public sealed class Level
    {
        public GameManager Manager;
        public GameObject Win;
        public SkeletonAnimation SkeleUnit;
        public AudioSource Snd;
        /// <summary>
        /// Pieces[k] and Slots[k] are both named k + 1, so a piece and its slot share a name;
        /// Pieces run top to bottom, Slots bottom to top.
        /// </summary>
        public readonly List<GameObject> Pieces = new List<GameObject>();
        public readonly List<GameObject> Slots = new List<GameObject>();

        // The other objects the piece script names, by field: the helper, the hint hand and so on.
        public readonly Dictionary<string, object> Parts = new Dictionary<string, object>();
    }

    /// <summary>
    /// The objects StartScreen(string) makes and hands to the screen's scripts. Several are shared:
    /// Lock goes to both Check and Requests, and PhoneInput to both Requests and Mobile.
    /// </summary>
    public sealed class StartScreen
    {
        public startcheck Check;
        public ServerRequestsHelper Requests;
        public CheckMobileNumber Mobile;
        public ForceUpdate Force;
        public price Price;
        public GameObject Lock, Internet, Phone, ServerError, Loading, Button, PurchaseBox, SendButton, Alarm, ForceUpdatePanel;
        public Text Order, Serial, Intro;
        public InputField PhoneInput;
    }

    public static class Scenes
    {
        public const string Start = "start";

        // Sets a field, public or [SerializeField], as the Inspector does.
        public static void Set(object target, string field, object value)
        {
            // GetField finds no private field declared on a base class. For a missing name it
            // returns null, and this line throws NullReferenceException.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        public static T Make<T>(string name, bool active = true) where T : Component
        {
            return Make(name, active).AddComponent<T>();
        }

        static GameObject Make(string name, bool active)
        {
            var gameObject = new GameObject(name);
            gameObject.SetActive(active);
            return gameObject;
        }

        // A level of pieces "1" to "N" of one piece class, each with a slot of its name across
        // the screen. The pieces wait on the left, the slots stand on the right in reverse order.
        public static Level Level<T>(int pieces) where T : MonoBehaviour
        {
            // Win starts inactive. The same object goes to the manager's win field here and,
            // through parts, to any piece field named winnn.
            var level = new Level { Win = Make("win", false) };
            level.Manager = Make<GameManager>("GameManager");
            level.Manager.PuzzleCount = pieces;
            level.Manager.win = level.Win;
            level.SkeleUnit = Make<SkeletonAnimation>("skeleUnit");
            level.SkeleUnit.gameObject.AddComponent<MeshRenderer>();
            level.Snd = Make<AudioSource>("snd");
            // Factories for the parts a piece script may name. Each is called only if T has a
            // public field of that name, and at most once per level. gm, snd, skeleUnit and winnn
            // return the level's own objects; the rest make new ones, with winhelp inactive.
            var parts = new Dictionary<string, Func<object>>
            {
                ["gm"] = () => level.Manager,
                ["snd"] = () => level.Snd,
                ["skeleUnit"] = () => level.SkeleUnit,
                ["winnn"] = () => level.Win,
                ["sagetaajob"] = () => Make<SkeletonAnimation>("sage"),
                ["loseee"] = () => Make<AudioSource>("lose"),
                ["hand"] = () => Make("hand", true),
                ["saye"] = () => Make("saye", true),
                ["winhelp"] = () => Make("winhelp", false),
                ["bgsnd"] = () => Make("bgsnd", true)
            };
            // Vertical gap between neighbours: 2 units for up to four pieces, then 9 / pieces, so
            // the column never spans 9 units or more. Six pieces give a gap of 1.5 and a span of
            // 7.5.
            float spacing = Math.Min(2f, 9f / pieces);
            for (int i = 1; i <= pieces; i++)
            {
                var slot = new GameObject(i.ToString());
                // (2i - pieces - 1) * spacing / 2 centres the column on y = 0. With three pieces
                // and a spacing of 2, slots 1, 2 and 3 stand at y = -2, 0 and 2.
                slot.transform.position = new Vector3(4f, (2 * i - pieces - 1) * spacing / 2f, 0f);
                // Slots and pieces both get a collider, so overlaps between a piece and a slot can
                // be found.
                slot.AddComponent<Collider2D>();
                level.Slots.Add(slot);
            }
            for (int i = 1; i <= pieces; i++)
            {
                var piece = new GameObject(i.ToString());
                // The mirror of the slot formula: with three pieces, pieces 1, 2 and 3 wait at y =
                // 2, 0 and -2, so piece 1 starts level with slot 3.
                piece.transform.position = new Vector3(-4f, (pieces + 1 - 2 * i) * spacing / 2f, 0f);
                piece.AddComponent<Collider2D>();
                piece.AddComponent<AudioSource>();
                piece.AddComponent<SkeletonAnimation>().AnimationName = "idle";
                T script = piece.AddComponent<T>();
                // Only T's public instance fields are filled. A field named anim gets a new
                // Animator on the piece itself, a name in parts gets the shared part, and every
                // other field keeps T's default.
                foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (field.Name == "anim")
                    {
                        field.SetValue(script, piece.AddComponent<Animator>());
                    }
                    else if (parts.ContainsKey(field.Name))
                    {
                        // The first piece that names a part creates it and records it in
                        // level.Parts. Later pieces reuse that object, so the hand, for one, is a
                        // single object for the whole level.
                        if (!level.Parts.TryGetValue(field.Name, out object part))
                        {
                            level.Parts[field.Name] = part = parts[field.Name]();
                        }
                        // A GameObject field given a component part gets that component's game
                        // object. For instance, a GameObject field named skeleUnit gets the object
                        // holding the SkeletonAnimation.
                        field.SetValue(script, field.FieldType == typeof(GameObject) && part is Component c ? c.gameObject : part);
                    }
                }
                level.Pieces.Add(piece);
            }
            return level;
        }

        // The start screen: the activation lock, the phone step, the server checks, the force
        // update and the intro text, with its addresses on the given server.
        public static StartScreen StartScreen(string serverAddress)
        {
            var screen = new StartScreen
            {
                Lock = Make("lock", true),
                Internet = Make("internet", true),
                Phone = Make("phone", true),
                ServerError = Make("serverError", true),
                Loading = Make("loading", true),
                Button = Make("button", false),
                PurchaseBox = Make("boxkharid", true),
                SendButton = Make("sendButton", false),
                Alarm = Make("alarm", false),
                ForceUpdatePanel = Make("forceupdate", false),
                Order = Make<Text>("order"),
                Serial = Make<Text>("serial"),
                Intro = Make<Text>("intro"),
                PhoneInput = Make<InputField>("phoneInput")
            };
            screen.Check = Make<startcheck>("startcheck");
            screen.Check.lockkk = screen.Lock;
            screen.Check.internett = screen.Internet;
            screen.Check.phone = screen.Phone;
            screen.Check.serverError = screen.ServerError;
            screen.Check.loading = screen.Loading;
            screen.Check.btn = screen.Button;
            screen.Check.boxkharid = screen.PurchaseBox;
            screen.Check.orderrr = screen.Order;
            screen.Check.imeiii = screen.Serial;

            screen.Requests = Make<ServerRequestsHelper>("ServerRequestsHelper");
            screen.Requests.m_phoneNumberInputfield = screen.PhoneInput;
            screen.Requests.lockerr = screen.Lock;
            // These address fields are filled through Set, which also reaches non-public fields.
            // Each is the server address with a GameServer path appended.
            Set(screen.Requests, "m_checkVersionUriGet", serverAddress + GameServer.VersionPath);
            Set(screen.Requests, "m_checkPaymentUriPost", serverAddress + GameServer.PaymentStatePath);

            screen.Mobile = Make<CheckMobileNumber>("CheckMobileNumber");
            screen.Mobile.m_MyInputField = screen.PhoneInput;
            screen.Mobile.m_MyButton = screen.SendButton;
            screen.Mobile.m_MyTextAlarm = screen.Alarm;

            screen.Force = Make<ForceUpdate>("ForceUpdate");
            screen.Force.VersionName = 1.0f;
            screen.Force.btnAndroid = Make("btnAndroid", false);
            screen.Force.btnIos = Make("btnIos", false);
            screen.Force.forceupdate = screen.ForceUpdatePanel;

            screen.Price = Make<price>("price");
            screen.Price.guiText = screen.Intro;
            return screen;
        }
    }
}
