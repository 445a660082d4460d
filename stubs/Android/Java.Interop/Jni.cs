// Stand-in for Java.Interop (the JNI member layer of Xamarin.Android) as the binding libraries
// (Soldania.Fab, Com.Zenvafen.Alerter, Com.Github.Talravan.Android.Spinkit) call it. There is no
// Java VM: object creation hands out a fresh non-zero fake handle, every
// method call does nothing and returns the default value.
using System;
using System.Threading;

namespace Java.Interop
{
    /// <summary>A managed object that stands for a Java object (the `self` of every JNI call).</summary>
    public interface IJavaPeerable
    {
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }

        private static long lastHandle = 0x1000;

        /// <summary>A new non-zero handle for a "created" Java object.</summary>
        internal static JniObjectReference NewFake()
        {
            return new JniObjectReference(new IntPtr(Interlocked.Add(ref lastHandle, 8)));
        }
    }

    /// <summary>One JNI call argument (a reference, or a primitive value); no call reads it.</summary>
    public struct JniArgumentValue
    {
        public JniArgumentValue(IntPtr value) { }
        public JniArgumentValue(bool value) { }
        public JniArgumentValue(int value) { }
        public JniArgumentValue(long value) { }
        public JniArgumentValue(float value) { }
    }

    /// <summary>A Java class; its reference is a fake non-zero handle.</summary>
    public class JniType
    {
        public JniType(string name)
        {
            PeerReference = JniObjectReference.NewFake();
        }

        public JniObjectReference PeerReference { get; }
    }

    /// <summary>The member table of one bound Java class.</summary>
    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniType(jniPeerTypeName);
            InstanceMethods = new JniInstanceMethods(this);
            StaticMethods = new JniStaticMethods(this);
        }

        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }
    }

    /// <summary>Instance calls into Java: creation gives a fake handle, calls do nothing.</summary>
    public unsafe sealed class JniInstanceMethods
    {
        internal JniInstanceMethods(JniPeerMembers members)
        {
        }

        public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
            => JniObjectReference.NewFake();

        public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }

        public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
        public void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
        public void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }

        public bool InvokeNonvirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => false;
        public bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => false;

        public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
        public int InvokeNonvirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;

        public float InvokeVirtualSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0f;

        public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default(JniObjectReference);
        public JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default(JniObjectReference);
    }

    /// <summary>Static calls into Java: they return null references.</summary>
    public unsafe sealed class JniStaticMethods
    {
        internal JniStaticMethods(JniPeerMembers members)
        {
        }

        public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => default(JniObjectReference);
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false)]
    public sealed class JavaTypeParametersAttribute : Attribute
    {
        public JavaTypeParametersAttribute(string[] typeParameters) { }
    }
}
