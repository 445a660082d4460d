// Stand-in for Android.Runtime of Mono.Android: the binding attributes, handle ownership, JNIEnv and the
// event helper the binding parts use. No Java VM: arrays and strings are not copied anywhere, JNIEnv
// returns null or IntPtr.Zero; a handle of a managed peer maps back to that peer.
using System;
using Java.Interop;

namespace Android.Runtime
{
    /// <summary>Names the Java class or member a managed type or member binds.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public RegisterAttribute(string name, string signature, string connector)
        {
            Name = name;
        }

        public string Name { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
    }

    /// <summary>Names the app's generated Resource class (what Xamarin writes into Resource.designer.cs).</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; }
        public bool IsApplication { get; set; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
    }

    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
        {
        }
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public static class JNIEnv
    {
        public static IntPtr NewString(string text) => IntPtr.Zero;

        public static void DeleteLocalRef(IntPtr handle) { }

        public static IntPtr NewArray<T>(T[] array) => IntPtr.Zero;

        public static Array GetArray(IntPtr array, JniHandleOwnership transfer, Type elementType) => null;

        public static void CopyArray<T>(IntPtr src, T[] dest) { }

        public static void CopyArray<T>(T[] src, IntPtr dest) { }

        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;

        /// <summary>The JNI name of a bound type: its [Register] name, else the managed name in Java form.</summary>
        public static string GetJniName(Type type)
        {
            if (type == null)
                return null;
            foreach (RegisterAttribute r in type.GetCustomAttributes(typeof(RegisterAttribute), false))
                return r.Name;
            return (type.FullName ?? type.Name).Replace('.', '/').Replace('+', '$');
        }
    }

    public static class JNINativeWrapper
    {
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    /// <summary>Keeps one listener implementor per event (weakly) and registers it once, as Xamarin does.</summary>
    public static class EventHelper
    {
        public static void AddEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor> creator, Action<TInterface> setListener, Action<TImplementor> add)
            where TImplementor : Java.Lang.Object, TInterface
        {
            TImplementor impl = null;
            if (implementor == null || (impl = implementor.Target as TImplementor) == null)
            {
                impl = creator();
                implementor = new WeakReference(impl, true);
                setListener(impl);
            }
            add(impl);
        }

        public static void RemoveEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor, bool> empty, Action<TInterface> unsetListener, Action<TImplementor> remove)
            where TImplementor : Java.Lang.Object, TInterface
        {
            TImplementor impl = implementor == null ? null : implementor.Target as TImplementor;
            if (impl == null)
                return;
            remove(impl);
            if (empty(impl))
            {
                unsetListener(impl);
                implementor = null;
            }
        }
    }
}
