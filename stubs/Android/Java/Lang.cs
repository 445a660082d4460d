// Stand-in for Java.Lang of Mono.Android: the peer base class Java.Lang.Object (a fake non-zero handle per
// object, a handle-to-peer table for GetObject), the boxed values (String, Integer, Float) the bindings
// and the app pass around, the exceptions, IRunnable and ICharSequence.
using System;
using System.Collections.Concurrent;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        private static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));

        /// <summary>Live peers by handle, so a handle given out by a peer maps back to it.</summary>
        private static readonly ConcurrentDictionary<IntPtr, WeakReference> peers = new ConcurrentDictionary<IntPtr, WeakReference>();

        private IntPtr handle;

        public Object()
        {
            SetHandle(JniObjectReference.NewFake().Handle, JniHandleOwnership.TransferLocalRef);
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle != IntPtr.Zero)
                SetHandle(handle, transfer);
        }

        public IntPtr Handle => handle;

        public virtual JniPeerMembers JniPeerMembers => _members;

        protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        protected virtual Type ThresholdType => _members.ManagedPeerType;

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            if (handle != IntPtr.Zero)
                peers.TryRemove(handle, out _);
            handle = value;
            if (value != IntPtr.Zero)
                peers[value] = new WeakReference(this);
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
            => GetObject<T>(handle, transfer);

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            if (handle == IntPtr.Zero)
                return null;
            // A handle with no live peer here gives null, unlike Mono.Android, which makes a new
            // wrapper of type T for it; transfer is ignored.
            return peers.TryGetValue(handle, out WeakReference w) ? w.Target as T : null;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases nothing in this stub: Handle keeps its value and its entry in peers, whereas
        /// Mono.Android frees the JNI reference and sets Handle to zero.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>java.lang.Object.equals (Mono.Android binds it beside System.Object.Equals): the same
        /// object, unless a subclass compares values.</summary>
        public virtual bool Equals(Object obj) => ReferenceEquals(this, obj);

        public static implicit operator Object(string value) => value == null ? null : new String(value);
    }

    public interface ICharSequence : IJavaObject
    {
    }

    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    [Register("java/lang/String", DoNotGenerateAcw = true)]
    public sealed class String : Object, ICharSequence
    {
        private readonly string value;

        public String(string value)
        {
            this.value = value ?? "";
        }

        public override string ToString() => value;

        public override bool Equals(object obj) => obj is String s && s.value == value;

        public override bool Equals(Object obj) => obj is String s && s.value == value;

        public override int GetHashCode() => value.GetHashCode();
    }

    /// <summary>
    /// Holds no value and has no constructors, unlike Mono.Android's Integer, which wraps an int.
    /// </summary>
    [Register("java/lang/Integer", DoNotGenerateAcw = true)]
    public sealed class Integer : Object
    {
    }

    /// <summary>
    /// Holds no value, unlike Mono.Android's Float, which wraps a float.
    /// </summary>
    [Register("java/lang/Float", DoNotGenerateAcw = true)]
    public sealed class Float : Object
    {
    }

    /// <summary>java.lang.Throwable / Exception as managed exceptions.</summary>
    [Register("java/lang/Throwable", DoNotGenerateAcw = true)]
    public class Throwable : System.Exception, IJavaObject
    {
        private readonly Object peer = new Object();

        public Throwable() { }

        public Throwable(string message) : base(message) { }

        public IntPtr Handle => peer.Handle;

        public void Dispose() { }
    }

    [Register("java/lang/Exception", DoNotGenerateAcw = true)]
    public class Exception : Throwable
    {
        public Exception() { }

        public Exception(string message) : base(message) { }
    }

    [Register("java/lang/RuntimeException", DoNotGenerateAcw = true)]
    public class RuntimeException : Exception
    {
        public RuntimeException() { }

        public RuntimeException(string message) : base(message) { }
    }

    [Register("java/lang/IllegalStateException", DoNotGenerateAcw = true)]
    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException(string message) : base(message) { }
    }

    [Register("java/lang/IllegalArgumentException", DoNotGenerateAcw = true)]
    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message) { }
    }

    [Register("java/lang/IndexOutOfBoundsException", DoNotGenerateAcw = true)]
    public class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException(string message) : base(message) { }
    }
}
