/*
 * Gives managed code access to a Java animation builder over JNI. Each fluent method packs its
 * arguments and calls the Java method through the shared _members peer table, then wraps the
 * returned reference as a managed builder. For each such method, a static n_ callback and a lazily
 * cached delegate let Java calls reach the virtual managed method, so a managed override also
 * serves Java callers. Arrays go both ways: they are copied into fresh Java arrays before a call
 * and copied back afterwards, so changes made on either side reach the caller. The nested
 * FrameData types create Java inner-class objects, whose constructors take the outer builder as
 * their first argument.
 */
using System;
using Android.Animation;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;
using Java.Interop;

namespace Com.Github.Talravan.Android.Spinkit.Animation
{
	/// <summary>
	/// DoNotGenerateAcw means no Java wrapper class is produced for this type. It binds to the
	/// existing Java class named here, so that class must be present at runtime.
	/// </summary>
	[Register ("com/github/talravan/android/spinkit/animation/SpriteAnimatorBuilder", DoNotGenerateAcw = true)]
	public class SpriteAnimatorBuilder : Java.Lang.Object
	{
		/// <summary>
		/// JNI return-type descriptor shared by every fluent method, since each one returns a
		/// builder reference.
		/// </summary>
		const string BuilderSignature = "Lcom/github/talravan/android/spinkit/animation/SpriteAnimatorBuilder;";
		/// <summary>
		/// Shape of the keyframe methods that take a float array of fractions plus a
		/// java.lang.Integer array of values: alpha, the rotations and the pixel translations.
		/// </summary>
		const string IntFramesSignature = "([F[Ljava/lang/Integer;)" + BuilderSignature;
		/// <summary>
		/// Same shape with java.lang.Float values, used by the scale and percentage-translation
		/// methods.
		/// </summary>
		const string FloatFramesSignature = "([F[Ljava/lang/Float;)" + BuilderSignature;

		/// <summary>
		/// Holds this type's JNI class and resolves method IDs from keys of the form
		/// "name.signature". Every call and constructor in this class goes through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/animation/SpriteAnimatorBuilder", typeof (SpriteAnimatorBuilder));

		/// <summary>
		/// Each cb_ field caches the native callback delegate for one Java method. It stays null
		/// until the matching Get...Handler is first asked for it, and is then reused.
		/// </summary>
		static Delegate cb_alpha_arrayFarrayLjava_lang_Integer_;
		static Delegate cb_build;
		static Delegate cb_duration_J;
		static Delegate cb_easeInOut_arrayF;
		static Delegate cb_interpolator_Landroid_view_animation_Interpolator_;
		static Delegate cb_repeatCount_I;
		static Delegate cb_rotate_arrayFarrayLjava_lang_Integer_;
		static Delegate cb_rotateX_arrayFarrayLjava_lang_Integer_;
		static Delegate cb_rotateY_arrayFarrayLjava_lang_Integer_;
		static Delegate cb_scale_arrayFarrayLjava_lang_Float_;
		static Delegate cb_scaleX_arrayFarrayLjava_lang_Float_;
		static Delegate cb_scaleY_arrayFarrayLjava_lang_Float_;
		static Delegate cb_startFrame_I;
		static Delegate cb_translateX_arrayFarrayLjava_lang_Integer_;
		static Delegate cb_translateXPercentage_arrayFarrayLjava_lang_Float_;
		static Delegate cb_translateY_arrayFarrayLjava_lang_Integer_;
		static Delegate cb_translateYPercentage_arrayFarrayLjava_lang_Float_;

		/// <summary>
		/// Raw JNI class handle of the bound Java class, shared by all instances.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType point the base class at this type's own peer data
		/// instead of Java.Lang.Object's.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when an existing Java object is wrapped, as GetObject does for builders returned
		/// from Java. Ownership of the reference follows transfer.
		/// </summary>
		protected SpriteAnimatorBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Creates a new Java builder for the given sprite. A null sprite is sent as a null Java
		/// reference.
		/// </summary>
		[Register (".ctor", "(Lcom/github/talravan/android/spinkit/sprite/Sprite;)V", "")]
		public unsafe SpriteAnimatorBuilder (Com.Github.Talravan.Android.Spinkit.Sprite.Sprite p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "(Lcom/github/talravan/android/spinkit/sprite/Sprite;)V";
			// A nonzero handle means this instance is already bound to a Java object, so a second
			// one must not be created.
			if (Handle != IntPtr.Zero)
				return;
			JniArgumentValue* args = stackalloc JniArgumentValue [1];
			args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((Java.Lang.Object) p0).Handle);
			// Start allocates the Java object, SetHandle binds it to this wrapper and takes over
			// the local reference, and only then does Finish run the Java constructor. This order
			// binds the wrapper before any constructor code runs.
			var peer = _members.InstanceMethods.StartCreateInstance (signature, GetType (), args);
			SetHandle (peer.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (signature, this, args);
		}

		/// <summary>
		/// Shared body of every Java-to-managed callback that takes fractions and frame values. It
		/// wraps the Java receiver without taking ownership and copies both Java arrays into
		/// managed ones. It then runs the virtual managed method through call, so a managed
		/// override receives the call.
		/// </summary>
		static IntPtr FromJavaWithFrames<T> (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, Func<SpriteAnimatorBuilder, float[], T[], SpriteAnimatorBuilder> call) where T : Java.Lang.Object
		{
			var builder = Java.Lang.Object.GetObject<SpriteAnimatorBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var fractions = (float[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (float));
			var frames = (T[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (T));
			// The result is turned into a local JNI reference for the Java caller before the
			// arrays are written back.
			IntPtr result = JNIEnv.ToLocalJniHandle (call (builder, fractions, frames));
			// Writes the managed contents back into the Java arrays, so changes made by the
			// managed method reach the Java caller. A null array has nothing to copy.
			if (fractions != null)
				JNIEnv.CopyArray (fractions, native_p0);
			if (frames != null)
				JNIEnv.CopyArray<T> (frames, native_p1);
			return result;
		}

		/// <summary>
		/// Managed-to-Java path for the keyframe methods, where method is the full key. For
		/// example, "rotate." + IntFramesSignature gives "rotate.([F[Ljava/lang/Integer;)" followed
		/// by the builder descriptor.
		/// </summary>
		unsafe SpriteAnimatorBuilder InvokeWithFrames<T> (string method, float[] fractions, T[] frames) where T : Java.Lang.Object
		{
			// Fresh Java copies of both managed arrays. They are local references and are released
			// in the finally block below.
			IntPtr nativeFractions = JNIEnv.NewArray (fractions);
			IntPtr nativeFrames = JNIEnv.NewArray<T> (frames);
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [2];
				args [0] = new JniArgumentValue (nativeFractions);
				args [1] = new JniArgumentValue (nativeFrames);
				var result = _members.InstanceMethods.InvokeVirtualObjectMethod (method, this, args);
				// TransferLocalRef hands the returned local reference to the wrapper, so it is not
				// deleted here.
				return Java.Lang.Object.GetObject<SpriteAnimatorBuilder> (result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Copy-back and release are skipped for an argument that was null.
				if (fractions != null) {
					JNIEnv.CopyArray (nativeFractions, fractions);
					JNIEnv.DeleteLocalRef (nativeFractions);
				}
				if (frames != null) {
					JNIEnv.CopyArray<T> (nativeFrames, frames);
					JNIEnv.DeleteLocalRef (nativeFrames);
				}
			}
		}

		/// <summary>
		/// Managed-to-Java path for methods with exactly one argument, which the caller has already
		/// packed as a JniArgumentValue.
		/// </summary>
		unsafe SpriteAnimatorBuilder InvokeWithValue (string method, JniArgumentValue value)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue [1];
			args [0] = value;
			var result = _members.InstanceMethods.InvokeVirtualObjectMethod (method, this, args);
			return Java.Lang.Object.GetObject<SpriteAnimatorBuilder> (result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Returns the delegate named in Alpha's Register attribute. It is built on the first
		/// request and reused afterwards.
		/// </summary>
		static Delegate GetAlpha_arrayFarrayLjava_lang_Integer_Handler ()
		{
			if (cb_alpha_arrayFarrayLjava_lang_Integer_ == null)
				cb_alpha_arrayFarrayLjava_lang_Integer_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr> (n_Alpha_arrayFarrayLjava_lang_Integer_));
			return cb_alpha_arrayFarrayLjava_lang_Integer_;
		}

		/// <summary>
		/// Native entry point for alpha. It forwards to FromJavaWithFrames with Integer values and
		/// the virtual Alpha.
		/// </summary>
		static IntPtr n_Alpha_arrayFarrayLjava_lang_Integer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			return FromJavaWithFrames<Java.Lang.Integer> (jnienv, native__this, native_p0, native_p1, (builder, fractions, frames) => builder.Alpha (fractions, frames));
		}

		/// <summary>
		/// Adds keyframes, with p0 holding the fractions and p1 the values. The params modifier
		/// lets values be listed inline.
		/// </summary>
		[Register ("alpha", IntFramesSignature, "GetAlpha_arrayFarrayLjava_lang_Integer_Handler")]
		public virtual SpriteAnimatorBuilder Alpha (float[] p0, params Java.Lang.Integer[] p1)
		{
			return InvokeWithFrames ("alpha." + IntFramesSignature, p0, p1);
		}

		/// <summary>
		/// Same lazy caching as the other handlers, for the no-argument build method.
		/// </summary>
		static Delegate GetBuildHandler ()
		{
			if (cb_build == null)
				cb_build = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr> (n_Build));
			return cb_build;
		}

		/// <summary>
		/// Build takes no arguments, so the callback only wraps the receiver and returns the
		/// animator as a local reference.
		/// </summary>
		static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
		{
			var builder = Java.Lang.Object.GetObject<SpriteAnimatorBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (builder.Build ());
		}

		[Register ("build", "()Landroid/animation/ObjectAnimator;", "GetBuildHandler")]
		public virtual unsafe ObjectAnimator Build ()
		{
			// With no arguments, a null argument pointer is passed.
			var result = _members.InstanceMethods.InvokeVirtualObjectMethod ("build.()Landroid/animation/ObjectAnimator;", this, null);
			// The Java result is wrapped as an ObjectAnimator, which takes over its local
			// reference.
			return Java.Lang.Object.GetObject<ObjectAnimator> (result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate GetDuration_JHandler ()
		{
			if (cb_duration_J == null)
				cb_duration_J = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, long, IntPtr> (n_Duration_J));
			return cb_duration_J;
		}

		/// <summary>
		/// The Java long arrives as a C# long, matching the J in the signature.
		/// </summary>
		static IntPtr n_Duration_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			var builder = Java.Lang.Object.GetObject<SpriteAnimatorBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (builder.Duration (p0));
		}

		[Register ("duration", "(J)" + BuilderSignature, "GetDuration_JHandler")]
		public virtual SpriteAnimatorBuilder Duration (long p0)
		{
			// The key here is "duration.(J)" followed by the builder descriptor, and p0 travels as
			// a JNI long.
			return InvokeWithValue ("duration.(J)" + BuilderSignature, new JniArgumentValue (p0));
		}

		static Delegate GetEaseInOut_arrayFHandler ()
		{
			if (cb_easeInOut_arrayF == null)
				cb_easeInOut_arrayF = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr> (n_EaseInOut_arrayF));
			return cb_easeInOut_arrayF;
		}

		/// <summary>
		/// Same pattern as FromJavaWithFrames, but with only the fraction array to convert and
		/// write back.
		/// </summary>
		static IntPtr n_EaseInOut_arrayF (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var builder = Java.Lang.Object.GetObject<SpriteAnimatorBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var fractions = (float[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (float));
			IntPtr result = JNIEnv.ToLocalJniHandle (builder.EaseInOut (fractions));
			if (fractions != null)
				JNIEnv.CopyArray (fractions, native_p0);
			return result;
		}

		[Register ("easeInOut", "([F)" + BuilderSignature, "GetEaseInOut_arrayFHandler")]
		public virtual SpriteAnimatorBuilder EaseInOut (params float[] p0)
		{
			// p0 is copied into a Java array for the call and copied back afterwards, as in
			// InvokeWithFrames.
			IntPtr nativeFractions = JNIEnv.NewArray (p0);
			try {
				return InvokeWithValue ("easeInOut.([F)" + BuilderSignature, new JniArgumentValue (nativeFractions));
			} finally {
				// A null p0 skips both copy-back and release.
				if (p0 != null) {
					JNIEnv.CopyArray (nativeFractions, p0);
					JNIEnv.DeleteLocalRef (nativeFractions);
				}
			}
		}

		static Delegate GetInterpolator_Landroid_view_animation_Interpolator_Handler ()
		{
			if (cb_interpolator_Landroid_view_animation_Interpolator_ == null)
				cb_interpolator_Landroid_view_animation_Interpolator_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr> (n_Interpolator_Landroid_view_animation_Interpolator_));
			return cb_interpolator_Landroid_view_animation_Interpolator_;
		}

		static IntPtr n_Interpolator_Landroid_view_animation_Interpolator_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var builder = Java.Lang.Object.GetObject<SpriteAnimatorBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The interpolator is wrapped without taking ownership of the Java reference the
			// caller passed.
			var interpolator = Java.Lang.Object.GetObject<IInterpolator> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (builder.Interpolator (interpolator));
		}

		[Register ("interpolator", "(Landroid/view/animation/Interpolator;)" + BuilderSignature, "GetInterpolator_Landroid_view_animation_Interpolator_Handler")]
		public virtual SpriteAnimatorBuilder Interpolator (IInterpolator p0)
		{
			// The cast needs an implementation that derives from Java.Lang.Object, or it throws
			// InvalidCastException. A null interpolator is sent as a null reference.
			IntPtr handle = p0 == null ? IntPtr.Zero : ((Java.Lang.Object) p0).Handle;
			return InvokeWithValue ("interpolator.(Landroid/view/animation/Interpolator;)" + BuilderSignature, new JniArgumentValue (handle));
		}

		static Delegate GetRepeatCount_IHandler ()
		{
			if (cb_repeatCount_I == null)
				cb_repeatCount_I = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, int, IntPtr> (n_RepeatCount_I));
			return cb_repeatCount_I;
		}

		static IntPtr n_RepeatCount_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var builder = Java.Lang.Object.GetObject<SpriteAnimatorBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (builder.RepeatCount (p0));
		}

		[Register ("repeatCount", "(I)" + BuilderSignature, "GetRepeatCount_IHandler")]
		public virtual SpriteAnimatorBuilder RepeatCount (int p0)
		{
			// p0 travels as a JNI int, for the key "repeatCount.(I)" plus the builder descriptor.
			return InvokeWithValue ("repeatCount.(I)" + BuilderSignature, new JniArgumentValue (p0));
		}

		static Delegate GetRotate_arrayFarrayLjava_lang_Integer_Handler ()
		{
			if (cb_rotate_arrayFarrayLjava_lang_Integer_ == null)
				cb_rotate_arrayFarrayLjava_lang_Integer_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr> (n_Rotate_arrayFarrayLjava_lang_Integer_));
			return cb_rotate_arrayFarrayLjava_lang_Integer_;
		}

		/// <summary>
		/// Native entry point for rotate, using Integer values like alpha.
		/// </summary>
		static IntPtr n_Rotate_arrayFarrayLjava_lang_Integer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			return FromJavaWithFrames<Java.Lang.Integer> (jnienv, native__this, native_p0, native_p1, (builder, fractions, frames) => builder.Rotate (fractions, frames));
		}

		[Register ("rotate", IntFramesSignature, "GetRotate_arrayFarrayLjava_lang_Integer_Handler")]
		public virtual SpriteAnimatorBuilder Rotate (float[] p0, params Java.Lang.Integer[] p1)
		{
			// Keyframe key is "rotate." plus IntFramesSignature; copy-back and release happen
			// inside InvokeWithFrames.
			return InvokeWithFrames ("rotate." + IntFramesSignature, p0, p1);
		}

		static Delegate GetRotateX_arrayFarrayLjava_lang_Integer_Handler ()
		{
			if (cb_rotateX_arrayFarrayLjava_lang_Integer_ == null)
				cb_rotateX_arrayFarrayLjava_lang_Integer_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr> (n_RotateX_arrayFarrayLjava_lang_Integer_));
			return cb_rotateX_arrayFarrayLjava_lang_Integer_;
		}

		static IntPtr n_RotateX_arrayFarrayLjava_lang_Integer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// Native entry point for rotateX, forwarding to the virtual RotateX.
			return FromJavaWithFrames<Java.Lang.Integer> (jnienv, native__this, native_p0, native_p1, (builder, fractions, frames) => builder.RotateX (fractions, frames));
		}

		[Register ("rotateX", IntFramesSignature, "GetRotateX_arrayFarrayLjava_lang_Integer_Handler")]
		public virtual SpriteAnimatorBuilder RotateX (float[] p0, params Java.Lang.Integer[] p1)
		{
			return InvokeWithFrames ("rotateX." + IntFramesSignature, p0, p1);
		}

		static Delegate GetRotateY_arrayFarrayLjava_lang_Integer_Handler ()
		{
			if (cb_rotateY_arrayFarrayLjava_lang_Integer_ == null)
				cb_rotateY_arrayFarrayLjava_lang_Integer_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr> (n_RotateY_arrayFarrayLjava_lang_Integer_));
			return cb_rotateY_arrayFarrayLjava_lang_Integer_;
		}

		static IntPtr n_RotateY_arrayFarrayLjava_lang_Integer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// Native entry point for rotateY, forwarding to the virtual RotateY.
			return FromJavaWithFrames<Java.Lang.Integer> (jnienv, native__this, native_p0, native_p1, (builder, fractions, frames) => builder.RotateY (fractions, frames));
		}

		[Register ("rotateY", IntFramesSignature, "GetRotateY_arrayFarrayLjava_lang_Integer_Handler")]
		public virtual SpriteAnimatorBuilder RotateY (float[] p0, params Java.Lang.Integer[] p1)
		{
			return InvokeWithFrames ("rotateY." + IntFramesSignature, p0, p1);
		}

		static Delegate GetScale_arrayFarrayLjava_lang_Float_Handler ()
		{
			if (cb_scale_arrayFarrayLjava_lang_Float_ == null)
				cb_scale_arrayFarrayLjava_lang_Float_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr> (n_Scale_arrayFarrayLjava_lang_Float_));
			return cb_scale_arrayFarrayLjava_lang_Float_;
		}

		static IntPtr n_Scale_arrayFarrayLjava_lang_Float_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// Native entry point for scale. It converts the value array as java.lang.Float rather
			// than Integer.
			return FromJavaWithFrames<Java.Lang.Float> (jnienv, native__this, native_p0, native_p1, (builder, fractions, frames) => builder.Scale (fractions, frames));
		}

		[Register ("scale", FloatFramesSignature, "GetScale_arrayFarrayLjava_lang_Float_Handler")]
		public virtual SpriteAnimatorBuilder Scale (float[] p0, params Java.Lang.Float[] p1)
		{
			// Scale uses FloatFramesSignature, so the values go to Java as a java.lang.Float
			// array.
			return InvokeWithFrames ("scale." + FloatFramesSignature, p0, p1);
		}

		static Delegate GetScaleX_arrayFarrayLjava_lang_Float_Handler ()
		{
			if (cb_scaleX_arrayFarrayLjava_lang_Float_ == null)
				cb_scaleX_arrayFarrayLjava_lang_Float_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr> (n_ScaleX_arrayFarrayLjava_lang_Float_));
			return cb_scaleX_arrayFarrayLjava_lang_Float_;
		}

		static IntPtr n_ScaleX_arrayFarrayLjava_lang_Float_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			return FromJavaWithFrames<Java.Lang.Float> (jnienv, native__this, native_p0, native_p1, (builder, fractions, frames) => builder.ScaleX (fractions, frames));
		}

		[Register ("scaleX", FloatFramesSignature, "GetScaleX_arrayFarrayLjava_lang_Float_Handler")]
		public virtual SpriteAnimatorBuilder ScaleX (float[] p0, params Java.Lang.Float[] p1)
		{
			return InvokeWithFrames ("scaleX." + FloatFramesSignature, p0, p1);
		}

		static Delegate GetScaleY_arrayFarrayLjava_lang_Float_Handler ()
		{
			if (cb_scaleY_arrayFarrayLjava_lang_Float_ == null)
				cb_scaleY_arrayFarrayLjava_lang_Float_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr> (n_ScaleY_arrayFarrayLjava_lang_Float_));
			return cb_scaleY_arrayFarrayLjava_lang_Float_;
		}

		static IntPtr n_ScaleY_arrayFarrayLjava_lang_Float_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// Native entry point for scaleY, with Float values.
			return FromJavaWithFrames<Java.Lang.Float> (jnienv, native__this, native_p0, native_p1, (builder, fractions, frames) => builder.ScaleY (fractions, frames));
		}

		[Register ("scaleY", FloatFramesSignature, "GetScaleY_arrayFarrayLjava_lang_Float_Handler")]
		public virtual SpriteAnimatorBuilder ScaleY (float[] p0, params Java.Lang.Float[] p1)
		{
			return InvokeWithFrames ("scaleY." + FloatFramesSignature, p0, p1);
		}

		static Delegate GetStartFrame_IHandler ()
		{
			if (cb_startFrame_I == null)
				cb_startFrame_I = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, int, IntPtr> (n_StartFrame_I));
			return cb_startFrame_I;
		}

		/// <summary>
		/// Receives the start frame as a plain int, so there is no array to copy back.
		/// </summary>
		static IntPtr n_StartFrame_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var builder = Java.Lang.Object.GetObject<SpriteAnimatorBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (builder.StartFrame (p0));
		}

		[Register ("startFrame", "(I)" + BuilderSignature, "GetStartFrame_IHandler")]
		public virtual SpriteAnimatorBuilder StartFrame (int p0)
		{
			// The key is "startFrame.(I)" plus the builder descriptor.
			return InvokeWithValue ("startFrame.(I)" + BuilderSignature, new JniArgumentValue (p0));
		}

		static Delegate GetTranslateX_arrayFarrayLjava_lang_Integer_Handler ()
		{
			if (cb_translateX_arrayFarrayLjava_lang_Integer_ == null)
				cb_translateX_arrayFarrayLjava_lang_Integer_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr> (n_TranslateX_arrayFarrayLjava_lang_Integer_));
			return cb_translateX_arrayFarrayLjava_lang_Integer_;
		}

		static IntPtr n_TranslateX_arrayFarrayLjava_lang_Integer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			return FromJavaWithFrames<Java.Lang.Integer> (jnienv, native__this, native_p0, native_p1, (builder, fractions, frames) => builder.TranslateX (fractions, frames));
		}

		[Register ("translateX", IntFramesSignature, "GetTranslateX_arrayFarrayLjava_lang_Integer_Handler")]
		public virtual SpriteAnimatorBuilder TranslateX (float[] p0, params Java.Lang.Integer[] p1)
		{
			// Pixel translation uses Integer values, unlike the percentage variant below.
			return InvokeWithFrames ("translateX." + IntFramesSignature, p0, p1);
		}

		static Delegate GetTranslateXPercentage_arrayFarrayLjava_lang_Float_Handler ()
		{
			if (cb_translateXPercentage_arrayFarrayLjava_lang_Float_ == null)
				cb_translateXPercentage_arrayFarrayLjava_lang_Float_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr> (n_TranslateXPercentage_arrayFarrayLjava_lang_Float_));
			return cb_translateXPercentage_arrayFarrayLjava_lang_Float_;
		}

		static IntPtr n_TranslateXPercentage_arrayFarrayLjava_lang_Float_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			return FromJavaWithFrames<Java.Lang.Float> (jnienv, native__this, native_p0, native_p1, (builder, fractions, frames) => builder.TranslateXPercentage (fractions, frames));
		}

		[Register ("translateXPercentage", FloatFramesSignature, "GetTranslateXPercentage_arrayFarrayLjava_lang_Float_Handler")]
		public virtual SpriteAnimatorBuilder TranslateXPercentage (float[] p0, params Java.Lang.Float[] p1)
		{
			// Percentage translation takes Float values, through FloatFramesSignature.
			return InvokeWithFrames ("translateXPercentage." + FloatFramesSignature, p0, p1);
		}

		static Delegate GetTranslateY_arrayFarrayLjava_lang_Integer_Handler ()
		{
			if (cb_translateY_arrayFarrayLjava_lang_Integer_ == null)
				cb_translateY_arrayFarrayLjava_lang_Integer_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr> (n_TranslateY_arrayFarrayLjava_lang_Integer_));
			return cb_translateY_arrayFarrayLjava_lang_Integer_;
		}

		static IntPtr n_TranslateY_arrayFarrayLjava_lang_Integer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			return FromJavaWithFrames<Java.Lang.Integer> (jnienv, native__this, native_p0, native_p1, (builder, fractions, frames) => builder.TranslateY (fractions, frames));
		}

		[Register ("translateY", IntFramesSignature, "GetTranslateY_arrayFarrayLjava_lang_Integer_Handler")]
		public virtual SpriteAnimatorBuilder TranslateY (float[] p0, params Java.Lang.Integer[] p1)
		{
			// Integer-valued translation along Y, through the same InvokeWithFrames path.
			return InvokeWithFrames ("translateY." + IntFramesSignature, p0, p1);
		}

		static Delegate GetTranslateYPercentage_arrayFarrayLjava_lang_Float_Handler ()
		{
			if (cb_translateYPercentage_arrayFarrayLjava_lang_Float_ == null)
				cb_translateYPercentage_arrayFarrayLjava_lang_Float_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr> (n_TranslateYPercentage_arrayFarrayLjava_lang_Float_));
			return cb_translateYPercentage_arrayFarrayLjava_lang_Float_;
		}

		static IntPtr n_TranslateYPercentage_arrayFarrayLjava_lang_Float_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			return FromJavaWithFrames<Java.Lang.Float> (jnienv, native__this, native_p0, native_p1, (builder, fractions, frames) => builder.TranslateYPercentage (fractions, frames));
		}

		[Register ("translateYPercentage", FloatFramesSignature, "GetTranslateYPercentage_arrayFarrayLjava_lang_Float_Handler")]
		public virtual SpriteAnimatorBuilder TranslateYPercentage (float[] p0, params Java.Lang.Float[] p1)
		{
			// Float-valued percentage translation along Y.
			return InvokeWithFrames ("translateYPercentage." + FloatFramesSignature, p0, p1);
		}

		/// <summary>
		/// Binds a generic Java inner class. The type parameter is erased, so values travel as
		/// java.lang.Object arrays.
		/// </summary>
		[Register ("com/github/talravan/android/spinkit/animation/SpriteAnimatorBuilder$FrameData", DoNotGenerateAcw = true)]
		[JavaTypeParameters (new string [] { "T" })]
		public class FrameData : Java.Lang.Object
		{
			// Each nested type keeps its own peer table, so construction resolves against its own
			// Java class.
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/animation/SpriteAnimatorBuilder$FrameData", typeof (FrameData));

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			// Wraps an existing Java object. The subclasses chain to this constructor so that the
			// base creates no object of its own.
			protected FrameData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Creates the Java object, where __self is the outer builder that the Java constructor
			// takes first.
			[Register (".ctor", "(Lcom/github/talravan/android/spinkit/animation/SpriteAnimatorBuilder;[FLandroid/util/Property;[Ljava/lang/Object;)V", "")]
			public FrameData (SpriteAnimatorBuilder __self, float[] p0, Property p1, Java.Lang.Object[] p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				CreatePeer (_members, "Ljava/lang/Object;", __self, p0, p1, p2);
			}

			// Shared construction path for FrameData and its subclasses. members and
			// valueSignature come from the calling type, so the object is created as that type's
			// Java class with the matching value array type.
			internal unsafe void CreatePeer<TValue> (JniPeerMembers members, string valueSignature, SpriteAnimatorBuilder outer, float[] fractions, Property property, TValue[] values) where TValue : Java.Lang.Object
			{
				// Example: from IntFrameData, DeclaringType is SpriteAnimatorBuilder and
				// valueSignature is "Ljava/lang/Integer;". That gives "(L" + the builder's JNI
				// name + ";[FLandroid/util/Property;[Ljava/lang/Integer;)V".
				string signature = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";[FLandroid/util/Property;[" + valueSignature + ")V";
				// A handle that is already set means the peer exists, and returning avoids
				// creating a second Java object.
				if (Handle != IntPtr.Zero)
					return;
				IntPtr nativeFractions = JNIEnv.NewArray (fractions);
				IntPtr nativeValues = JNIEnv.NewArray<TValue> (values);
				try {
					JniArgumentValue* args = stackalloc JniArgumentValue [4];
					// A null outer builder or property is sent to Java as a null reference.
					args [0] = new JniArgumentValue (outer == null ? IntPtr.Zero : outer.Handle);
					args [1] = new JniArgumentValue (nativeFractions);
					args [2] = new JniArgumentValue (property == null ? IntPtr.Zero : property.Handle);
					args [3] = new JniArgumentValue (nativeValues);
					// Same Start, SetHandle, Finish order as the builder constructor, using the
					// caller's peer table.
					var peer = members.InstanceMethods.StartCreateInstance (signature, GetType (), args);
					SetHandle (peer.Handle, JniHandleOwnership.TransferLocalRef);
					members.InstanceMethods.FinishCreateInstance (signature, this, args);
				} finally {
					if (fractions != null) {
						JNIEnv.CopyArray (nativeFractions, fractions);
						JNIEnv.DeleteLocalRef (nativeFractions);
					}
					if (values != null) {
						JNIEnv.CopyArray<TValue> (nativeValues, values);
						JNIEnv.DeleteLocalRef (nativeValues);
					}
				}
			}
		}

		[Register ("com/github/talravan/android/spinkit/animation/SpriteAnimatorBuilder$IntFrameData", DoNotGenerateAcw = true)]
		public class IntFrameData : FrameData
		{
			/// <summary>
			/// The new modifier hides the base static table, so IntFrameData resolves its own Java
			/// class.
			/// </summary>
			internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/animation/SpriteAnimatorBuilder$IntFrameData", typeof (IntFrameData));

			internal static new IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			protected IntFrameData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Chains to the protected base constructor, which creates nothing, and then builds the
			/// Java object through CreatePeer with this type's own table and Integer values.
			/// </summary>
			[Register (".ctor", "(Lcom/github/talravan/android/spinkit/animation/SpriteAnimatorBuilder;[FLandroid/util/Property;[Ljava/lang/Integer;)V", "")]
			public IntFrameData (SpriteAnimatorBuilder __self, float[] p1, Property p2, Java.Lang.Integer[] p3) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				CreatePeer (_members, "Ljava/lang/Integer;", __self, p1, p2, p3);
			}
		}

		[Register ("com/github/talravan/android/spinkit/animation/SpriteAnimatorBuilder$FloatFrameData", DoNotGenerateAcw = true)]
		public class FloatFrameData : FrameData
		{
			/// <summary>
			/// Own peer table for the Float variant, hiding the base one in the same way.
			/// </summary>
			internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/animation/SpriteAnimatorBuilder$FloatFrameData", typeof (FloatFrameData));

			internal static new IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			protected FloatFrameData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Same as IntFrameData, but the value array is sent as java.lang.Float.
			/// </summary>
			[Register (".ctor", "(Lcom/github/talravan/android/spinkit/animation/SpriteAnimatorBuilder;[FLandroid/util/Property;[Ljava/lang/Float;)V", "")]
			public FloatFrameData (SpriteAnimatorBuilder __self, float[] p1, Property p2, Java.Lang.Float[] p3) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				CreatePeer (_members, "Ljava/lang/Float;", __self, p1, p2, p3);
			}
		}
	}
}
