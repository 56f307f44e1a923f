// Stand-in for Unity's bridge to Android (AndroidJavaClass, AndroidJavaObject) and for the Java
// side that WaitingForResponse reaches through it: the player's activity, the payment plugin's
// PayIrHelpers, the intent that opened the game and its link. A plain stand-in for the device
// and the plugin, with only what the script calls. The host opens the game with a link and fires
// the plugin's redirect through Engine.OpenWithLink and Engine.PaymentRedirect.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        readonly Type javaClass;
        readonly object instance;

        public AndroidJavaObject(string className, params object[] args)
        {
            javaClass = Android.Device.Find(className);
            // The constructor arguments are ignored and the class is built without them, whereas
            // Unity passes them to the Java constructor.
            instance = Activator.CreateInstance(javaClass, true);
        }

        internal AndroidJavaObject(Type javaClass, object instance)
        {
            this.javaClass = javaClass;
            this.instance = instance;
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            PropertyInfo property = javaClass.GetProperty(fieldName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return Wrap<FieldType>(property.GetValue(null));
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Method(methodName, true).Invoke(null, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return Wrap<ReturnType>(Method(methodName, true).Invoke(null, args));
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return Wrap<ReturnType>(Method(methodName, false).Invoke(instance, args));
        }

        MethodInfo Method(string name, bool isStatic)
        {
            MethodInfo method = javaClass.GetMethod(name, (isStatic ? BindingFlags.Static : BindingFlags.Instance) | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                // A missing method throws MissingMethodException in this stub, whereas Unity
                // throws AndroidJavaException.
                throw new MissingMethodException("java.lang.NoSuchMethodError: no method with name='" + name + "' in class " + javaClass.Name);
            }
            return method;
        }

        static T Wrap<T>(object value)
        {
            if (value != null && typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(value.GetType(), value);
            }
            return (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(Android.Device.Find(className), null) { }
    }
}

namespace UnityEngine.Android
{
    internal static class Device
    {
        static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>
        {
            { "com.unity3d.player.UnityPlayer", typeof(UnityPlayer) },
            { "com.ntba.payirhelpers.PayIrHelpers", typeof(PayIrHelpers) }
        };

        internal static Activity activity = new Activity();
        internal static Activity latest;
        internal static AndroidJavaRunnable redirect;

        internal static Type Find(string className)
        {
            if (!classes.TryGetValue(className, out Type type))
            {
                // An unknown class throws TypeLoadException here, whereas Unity throws
                // AndroidJavaException.
                throw new TypeLoadException("java.lang.ClassNotFoundException: " + className);
            }
            return type;
        }

        internal static void Reset()
        {
            activity = new Activity();
            latest = null;
            redirect = null;
        }
    }

    internal class UnityPlayer
    {
        static Activity currentActivity => Device.activity;
    }

    internal class PayIrHelpers
    {
        static void setOnCallbackRedirect(AndroidJavaRunnable callback)
        {
            Device.redirect = callback;
        }

        // The activity that a link opened last; null until one has.
        static Activity getLatestInstance()
        {
            return Device.latest;
        }
    }

    internal class Activity
    {
        internal Intent intent;

        Intent getIntent()
        {
            return intent;
        }
    }

    internal class Intent
    {
        readonly string link;

        internal Intent(string link)
        {
            this.link = link;
        }

        JavaUri getData()
        {
            return link == null ? null : new JavaUri(new Uri(link));
        }

        string getDataString()
        {
            return link;
        }
    }

    internal class JavaUri
    {
        readonly Uri uri;

        internal JavaUri(Uri uri)
        {
            this.uri = uri;
        }

        // The decoded value of the first parameter of that name, or null.
        string getQueryParameter(string key)
        {
            return Stubs.Server.Request.Pairs(uri.Query).Where(p => p.Key == key).Select(p => p.Value).FirstOrDefault();
        }
    }
}
