/*
 * Managed wrappers let .NET code create, call and override the Java sprite classes RingSprite,
 * CircleSprite, SpriteContainer and CircleLayoutContainer through JNI. An outgoing call packs its
 * arguments into JniArgumentValue slots and asks the class's own JniPeerMembers table to invoke
 * the Java method named by a name-plus-signature string. Object results come back as local
 * references, and the wrapper takes ownership of them. Calls in the other direction start in Java:
 * the connector named in each Register attribute gives the runtime a cached delegate over a static
 * n_ method, which finds the managed peer for the Java object, converts the arguments and calls
 * the virtual managed member, so managed overrides run when Java calls these methods. The two
 * Invoker classes give the runtime a concrete type for wrapping Java objects of the two abstract
 * classes.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Github.Talravan.Android.Spinkit.Sprite {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.github.talravan.android.spinkit.sprite']/class[@name='RingSprite']"
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/sprite/RingSprite", DoNotGenerateAcw=true)]
	public class RingSprite : global::Com.Github.Talravan.Android.Spinkit.Sprite.ShapeSprite {

		/// <summary>
		/// Holds the method lookups for the Java RingSprite class. It is declared new so this type
		/// does not share its base's table, because JniPeerMembers compares an instance's runtime
		/// type with the type given here to choose between virtual and non-virtual Java calls.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/sprite/RingSprite", typeof (RingSprite));
		/// <summary>
		/// Delegates for Java-to-managed callbacks. Each stays null until its connector is first
		/// asked for it, and is then reused for every later request.
		/// </summary>
		static Delegate cb_drawShape_Landroid_graphics_Canvas_Landroid_graphics_Paint_;
		static Delegate cb_onCreateAnimation;
		/// <summary>
		/// JNI class handle of the Java RingSprite class; it hides the base class's property of the
		/// same name, which would give the parent class instead.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType mark where these bindings sit in the hierarchy. An
		/// instance whose managed type is a subclass of ThresholdType has its calls sent
		/// non-virtually to the Java code of this class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the given reference or leaves it with the caller.
		/// </summary>
		protected RingSprite (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.github.talravan.android.spinkit.sprite']/class[@name='RingSprite']/constructor[@name='RingSprite' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe RingSprite () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java object is already bound to this instance, for example
			// when Java code created it, so no second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing GetType() rather than typeof(RingSprite) lets a managed subclass get an
				// instance of its own Java counterpart class instead of a plain RingSprite.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The wrapper takes over the new local reference here, before FinishCreateInstance
				// completes construction, so the instance is already bound while the Java side
				// finishes.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// This is the connector named in the drawShape Register attribute. The runtime calls it
		/// when it links the Java method to managed code. The delegate wraps n_DrawShape and is
		/// built only on the first request.
		/// </summary>
		static Delegate GetDrawShape_Landroid_graphics_Canvas_Landroid_graphics_Paint_Handler ()
		{
			if (cb_drawShape_Landroid_graphics_Canvas_Landroid_graphics_Paint_ == null)
				cb_drawShape_Landroid_graphics_Canvas_Landroid_graphics_Paint_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_DrawShape_Landroid_graphics_Canvas_Landroid_graphics_Paint_);
			return cb_drawShape_Landroid_graphics_Canvas_Landroid_graphics_Paint_;
		}

		static void n_DrawShape_Landroid_graphics_Canvas_Landroid_graphics_Paint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// Called when Java invokes drawShape. The Java this and both arguments are wrapped
			// with DoNotTransfer because those references still belong to the Java caller.
			global::Com.Github.Talravan.Android.Spinkit.Sprite.RingSprite __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Sprite.RingSprite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Canvas p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Canvas> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Paint p1 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Paint> (native_p1, JniHandleOwnership.DoNotTransfer);
			// The call goes through the virtual DrawShape, so a managed subclass's override
			// receives Java's call.
			__this.DrawShape (p0, p1);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.talravan.android.spinkit.sprite']/class[@name='RingSprite']/method[@name='drawShape' and count(parameter)=2 and parameter[1][@type='android.graphics.Canvas'] and parameter[2][@type='android.graphics.Paint']]"
		[global::Android.Runtime.Register ("drawShape", "(Landroid/graphics/Canvas;Landroid/graphics/Paint;)V", "GetDrawShape_Landroid_graphics_Canvas_Landroid_graphics_Paint_Handler")]
		public override unsafe void DrawShape (global::Android.Graphics.Canvas p0, global::Android.Graphics.Paint p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null Canvas or Paint is sent as IntPtr.Zero, which Java receives as null.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// For a plain RingSprite the dispatch is virtual. For a managed subclass it is
				// non-virtual, so base.DrawShape inside an override reaches the Java code instead
				// of calling back into the override.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("drawShape.(Landroid/graphics/Canvas;Landroid/graphics/Paint;)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Connector for onCreateAnimation; it follows the same lazy caching as the drawShape
		/// connector.
		/// </summary>
		static Delegate GetOnCreateAnimationHandler ()
		{
			if (cb_onCreateAnimation == null)
				cb_onCreateAnimation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_OnCreateAnimation);
			return cb_onCreateAnimation;
		}

		static IntPtr n_OnCreateAnimation (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Talravan.Android.Spinkit.Sprite.RingSprite __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Sprite.RingSprite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives the Java caller a fresh local reference to the animator that
			// the managed method returned.
			return JNIEnv.ToLocalJniHandle (__this.OnCreateAnimation ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.talravan.android.spinkit.sprite']/class[@name='RingSprite']/method[@name='onCreateAnimation' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onCreateAnimation", "()Landroid/animation/ValueAnimator;", "GetOnCreateAnimationHandler")]
		public override unsafe global::Android.Animation.ValueAnimator OnCreateAnimation ()
		{
			try {
				// With a null argument list the Java method is called with no arguments, which
				// matches the ()Landroid/animation/ValueAnimator; signature.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("onCreateAnimation.()Landroid/animation/ValueAnimator;", this, null);
				// TransferLocalRef hands the returned local reference to the wrapper, which then
				// releases it. A Java null comes back as a null ValueAnimator.
				return global::Java.Lang.Object.GetObject<global::Android.Animation.ValueAnimator> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.github.talravan.android.spinkit.sprite']/class[@name='CircleSprite']"
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/sprite/CircleSprite", DoNotGenerateAcw=true)]
	public class CircleSprite : global::Com.Github.Talravan.Android.Spinkit.Sprite.ShapeSprite {

		/// <summary>
		/// CircleSprite follows the same binding pattern as RingSprite but is tied to the Java
		/// CircleSprite class. This separate table is what makes calls on a plain CircleSprite
		/// dispatch virtually.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/sprite/CircleSprite", typeof (CircleSprite));
		static Delegate cb_drawShape_Landroid_graphics_Canvas_Landroid_graphics_Paint_;
		static Delegate cb_onCreateAnimation;
		/// <summary>
		/// JNI handle of the Java CircleSprite class; it hides the handle inherited from the parent
		/// class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java CircleSprite without creating a new one.
		/// </summary>
		protected CircleSprite (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.github.talravan.android.spinkit.sprite']/class[@name='CircleSprite']/constructor[@name='CircleSprite' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe CircleSprite () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when the handle is already set, so one managed instance never gets
			// two Java objects.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The Java class chosen depends on the runtime type, so managed subclasses of
				// CircleSprite get their own Java counterpart.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static Delegate GetDrawShape_Landroid_graphics_Canvas_Landroid_graphics_Paint_Handler ()
		{
			if (cb_drawShape_Landroid_graphics_Canvas_Landroid_graphics_Paint_ == null)
				cb_drawShape_Landroid_graphics_Canvas_Landroid_graphics_Paint_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_DrawShape_Landroid_graphics_Canvas_Landroid_graphics_Paint_);
			return cb_drawShape_Landroid_graphics_Canvas_Landroid_graphics_Paint_;
		}

		/// <summary>
		/// Java-side entry for drawShape on a CircleSprite. All three references are borrowed from
		/// the caller, not owned.
		/// </summary>
		static void n_DrawShape_Landroid_graphics_Canvas_Landroid_graphics_Paint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Github.Talravan.Android.Spinkit.Sprite.CircleSprite __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Sprite.CircleSprite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Canvas p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Canvas> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Paint p1 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Paint> (native_p1, JniHandleOwnership.DoNotTransfer);
			// A managed override of DrawShape on a CircleSprite subclass runs from here.
			__this.DrawShape (p0, p1);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.talravan.android.spinkit.sprite']/class[@name='CircleSprite']/method[@name='drawShape' and count(parameter)=2 and parameter[1][@type='android.graphics.Canvas'] and parameter[2][@type='android.graphics.Paint']]"
		[global::Android.Runtime.Register ("drawShape", "(Landroid/graphics/Canvas;Landroid/graphics/Paint;)V", "GetDrawShape_Landroid_graphics_Canvas_Landroid_graphics_Paint_Handler")]
		public override unsafe void DrawShape (global::Android.Graphics.Canvas p0, global::Android.Graphics.Paint p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Each null argument becomes a null Java reference rather than an exception on the
				// managed side.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// The string key selects the Java method by name and signature; a mismatch with
				// the Java class would fail only at call time.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("drawShape.(Landroid/graphics/Canvas;Landroid/graphics/Paint;)V", this, __args);
			} finally {
			}
		}

		static Delegate GetOnCreateAnimationHandler ()
		{
			if (cb_onCreateAnimation == null)
				cb_onCreateAnimation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_OnCreateAnimation);
			return cb_onCreateAnimation;
		}

		/// <summary>
		/// Runs when Java calls onCreateAnimation on a CircleSprite, so a managed override can
		/// supply the animator.
		/// </summary>
		static IntPtr n_OnCreateAnimation (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Talravan.Android.Spinkit.Sprite.CircleSprite __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Sprite.CircleSprite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.OnCreateAnimation ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.talravan.android.spinkit.sprite']/class[@name='CircleSprite']/method[@name='onCreateAnimation' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onCreateAnimation", "()Landroid/animation/ValueAnimator;", "GetOnCreateAnimationHandler")]
		public override unsafe global::Android.Animation.ValueAnimator OnCreateAnimation ()
		{
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("onCreateAnimation.()Landroid/animation/ValueAnimator;", this, null);
				// The result's local reference is handed over, leaving no extra reference behind
				// in the JNI frame.
				return global::Java.Lang.Object.GetObject<global::Android.Animation.ValueAnimator> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.github.talravan.android.spinkit.sprite']/class[@name='SpriteContainer']"
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/sprite/SpriteContainer", DoNotGenerateAcw=true)]
	public abstract class SpriteContainer : global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite {

		/// <summary>
		/// Method table for the Java SpriteContainer class; CircleLayoutContainer and the invoker
		/// each hide it with their own table.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/sprite/SpriteContainer", typeof (SpriteContainer));
		/// <summary>
		/// One cached delegate for each Java method that managed code can override; all of them
		/// start null.
		/// </summary>
		static Delegate cb_getChildCount;
		static Delegate cb_getColor;
		static Delegate cb_setColor_I;
		static Delegate cb_drawChild_Landroid_graphics_Canvas_;
		static Delegate cb_drawSelf_Landroid_graphics_Canvas_;
		static Delegate cb_getChildAt_I;
		static Delegate cb_onChildCreated_arrayLcom_github_talravan_android_spinkit_sprite_Sprite_;
		static Delegate cb_onCreateAnimation;
		static Delegate cb_onCreateChild;

		/// <summary>
		/// Abstract: a managed subclass must supply the child sprites. Java calls reach the
		/// override through GetOnCreateChildHandler and n_OnCreateChild, and Java objects with no
		/// managed type are wrapped by SpriteContainerInvoker.
		/// </summary>
		[global::Android.Runtime.Register ("onCreateChild", "()[Lcom/github/talravan/android/spinkit/sprite/Sprite;", "GetOnCreateChildHandler")]
		public abstract global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[] OnCreateChild ();

		/// <summary>
		/// JNI handle of the Java SpriteContainer class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when wrapping an existing Java object, including through the invoker class.
		/// </summary>
		protected SpriteContainer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.github.talravan.android.spinkit.sprite']/class[@name='SpriteContainer']/constructor[@name='SpriteContainer' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe SpriteContainer () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If Java already created the object, this constructor only attaches the wrapper.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Allocates the Java counterpart of the actual runtime type, which matters because
				// this class is abstract and only subclasses are constructed.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static Delegate GetGetChildCountHandler ()
		{
			if (cb_getChildCount == null)
				cb_getChildCount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetChildCount);
			return cb_getChildCount;
		}

		/// <summary>
		/// Called when Java asks for getChildCount; it returns the managed ChildCount, so a
		/// property override answers Java too.
		/// </summary>
		static int n_GetChildCount (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ChildCount;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.talravan.android.spinkit.sprite']/class[@name='SpriteContainer']/method[@name='getChildCount' and count(parameter)=0]"
		public virtual unsafe int ChildCount {
			[global::Android.Runtime.Register ("getChildCount", "()I", "GetGetChildCountHandler")]
			get {
				const string __id = "getChildCount.()I";
				try {
					// An int result needs no reference handling and is returned as it is.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate GetGetColorHandler ()
		{
			if (cb_getColor == null)
				cb_getColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetColor);
			return cb_getColor;
		}

		/// <summary>
		/// getColor from Java is answered by the managed Color getter.
		/// </summary>
		static int n_GetColor (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Color;
		}

		static Delegate GetSetColor_IHandler ()
		{
			if (cb_setColor_I == null)
				cb_setColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetColor_I);
			return cb_setColor_I;
		}

		/// <summary>
		/// setColor from Java goes into the managed Color setter, so one property override covers
		/// both directions.
		/// </summary>
		static void n_SetColor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Color = p0;
		}

		// Metadata.xml XPath property reference from managed properties: path="/api/package[@name='com.github.talravan.android.spinkit.sprite']/class[@name='SpriteContainer']/method[@name='getColor' and count(parameter)=0]"
		public override unsafe int Color {
			[global::Android.Runtime.Register ("getColor", "()I", "GetGetColorHandler")]
			get {
				const string __id = "getColor.()I";
				try {
					// The Java getColor result is returned unchanged.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setColor", "(I)V", "GetSetColor_IHandler")]
			set {
				const string __id = "setColor.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The int value is passed unchanged into the single argument slot of setColor.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static Delegate GetDrawChild_Landroid_graphics_Canvas_Handler ()
		{
			if (cb_drawChild_Landroid_graphics_Canvas_ == null)
				cb_drawChild_Landroid_graphics_Canvas_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DrawChild_Landroid_graphics_Canvas_);
			return cb_drawChild_Landroid_graphics_Canvas_;
		}

		/// <summary>
		/// Java-side entry for drawChild; the Canvas is borrowed from the caller.
		/// </summary>
		static void n_DrawChild_Landroid_graphics_Canvas_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Canvas p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Canvas> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.DrawChild (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.talravan.android.spinkit.sprite']/class[@name='SpriteContainer']/method[@name='drawChild' and count(parameter)=1 and parameter[1][@type='android.graphics.Canvas']]"
		[global::Android.Runtime.Register ("drawChild", "(Landroid/graphics/Canvas;)V", "GetDrawChild_Landroid_graphics_Canvas_Handler")]
		public virtual unsafe void DrawChild (global::Android.Graphics.Canvas p0)
		{
			// Only the canvas is passed. Which children are drawn, and in what order, is decided
			// by the Java or override implementation.
			const string __id = "drawChild.(Landroid/graphics/Canvas;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate GetDrawSelf_Landroid_graphics_Canvas_Handler ()
		{
			if (cb_drawSelf_Landroid_graphics_Canvas_ == null)
				cb_drawSelf_Landroid_graphics_Canvas_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DrawSelf_Landroid_graphics_Canvas_);
			return cb_drawSelf_Landroid_graphics_Canvas_;
		}

		/// <summary>
		/// Java-side entry for drawSelf; it lets a managed override replace how the container draws
		/// itself.
		/// </summary>
		static void n_DrawSelf_Landroid_graphics_Canvas_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Canvas p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Canvas> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.DrawSelf (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.talravan.android.spinkit.sprite']/class[@name='SpriteContainer']/method[@name='drawSelf' and count(parameter)=1 and parameter[1][@type='android.graphics.Canvas']]"
		[global::Android.Runtime.Register ("drawSelf", "(Landroid/graphics/Canvas;)V", "GetDrawSelf_Landroid_graphics_Canvas_Handler")]
		protected override unsafe void DrawSelf (global::Android.Graphics.Canvas p0)
		{
			// DrawSelf is protected, so from managed code only the class and its subclasses can
			// call it.
			const string __id = "drawSelf.(Landroid/graphics/Canvas;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate GetGetChildAt_IHandler ()
		{
			if (cb_getChildAt_I == null)
				cb_getChildAt_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_GetChildAt_I);
			return cb_getChildAt_I;
		}

		/// <summary>
		/// Maps Java's getChildAt to the managed GetChildAt, then returns a new local reference to
		/// the child Sprite.
		/// </summary>
		static IntPtr n_GetChildAt_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetChildAt (p0));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.talravan.android.spinkit.sprite']/class[@name='SpriteContainer']/method[@name='getChildAt' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("getChildAt", "(I)Lcom/github/talravan/android/spinkit/sprite/Sprite;", "GetGetChildAt_IHandler")]
		public virtual unsafe global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite GetChildAt (int p0)
		{
			// The index is passed to Java unchanged. What an out-of-range index does is decided by
			// the Java getChildAt.
			const string __id = "getChildAt.(I)Lcom/github/talravan/android/spinkit/sprite/Sprite;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The child is wrapped as a Sprite, and it takes ownership of the returned local
				// reference.
				return global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate GetOnChildCreated_arrayLcom_github_talravan_android_spinkit_sprite_Sprite_Handler ()
		{
			if (cb_onChildCreated_arrayLcom_github_talravan_android_spinkit_sprite_Sprite_ == null)
				cb_onChildCreated_arrayLcom_github_talravan_android_spinkit_sprite_Sprite_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnChildCreated_arrayLcom_github_talravan_android_spinkit_sprite_Sprite_);
			return cb_onChildCreated_arrayLcom_github_talravan_android_spinkit_sprite_Sprite_;
		}

		/// <summary>
		/// Entry point when Java calls onChildCreated with an array of sprites.
		/// </summary>
		static void n_OnChildCreated_arrayLcom_github_talravan_android_spinkit_sprite_Sprite_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java array is copied into a new managed Sprite[] for the override. A null Java
			// array arrives as null.
			global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[] p0 = (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite));
			__this.OnChildCreated (p0);
			// Slots that the override replaced are written back into the same Java array, so the
			// Java caller sees them. For example, if the override sets p0[1] to another sprite,
			// Java's element 1 now refers to it.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.talravan.android.spinkit.sprite']/class[@name='SpriteContainer']/method[@name='onChildCreated' and count(parameter)=1 and parameter[1][@type='com.github.talravan.android.spinkit.sprite.Sprite[]']]"
		[global::Android.Runtime.Register ("onChildCreated", "([Lcom/github/talravan/android/spinkit/sprite/Sprite;)V", "GetOnChildCreated_arrayLcom_github_talravan_android_spinkit_sprite_Sprite_Handler")]
		public virtual unsafe void OnChildCreated (params global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[] p0)
		{
			// params allows OnChildCreated(a, b). Those two elements are copied into a new Java
			// array of length 2 for the call.
			const string __id = "onChildCreated.([Lcom/github/talravan/android/spinkit/sprite/Sprite;)V";
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// After the call, changes made on the Java side are copied back into the caller's
				// managed array, and then the local array reference is freed. When p0 is null no
				// Java array was made, so both steps are skipped.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		static Delegate GetOnCreateAnimationHandler ()
		{
			if (cb_onCreateAnimation == null)
				cb_onCreateAnimation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_OnCreateAnimation);
			return cb_onCreateAnimation;
		}

		/// <summary>
		/// Lets a managed container subclass supply the animator when Java calls onCreateAnimation.
		/// </summary>
		static IntPtr n_OnCreateAnimation (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.OnCreateAnimation ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.talravan.android.spinkit.sprite']/class[@name='SpriteContainer']/method[@name='onCreateAnimation' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onCreateAnimation", "()Landroid/animation/ValueAnimator;", "GetOnCreateAnimationHandler")]
		public override unsafe global::Android.Animation.ValueAnimator OnCreateAnimation ()
		{
			const string __id = "onCreateAnimation.()Landroid/animation/ValueAnimator;";
			try {
				// The call has no arguments, so a null argument list is passed.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Android.Animation.ValueAnimator> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate GetOnCreateChildHandler ()
		{
			if (cb_onCreateChild == null)
				cb_onCreateChild = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_OnCreateChild);
			return cb_onCreateChild;
		}

		/// <summary>
		/// Java-side entry for the abstract onCreateChild.
		/// </summary>
		static IntPtr n_OnCreateChild (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed array returned by the override is copied into a new Java array, and the
			// Java caller receives a local reference to it.
			return JNIEnv.NewArray (__this.OnCreateChild ());
		}

	}

	/// <summary>
	/// Registered under the same Java class name as SpriteContainer. This gives the runtime a
	/// concrete type for wrapping a Java SpriteContainer whose actual class has no managed type,
	/// because the abstract class cannot be instantiated.
	/// </summary>
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/sprite/SpriteContainer", DoNotGenerateAcw=true)]
	internal class SpriteContainerInvoker : global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer {

		/// <summary>
		/// Its own table, keyed to the invoker type, so invoker instances count as the peer type
		/// and their calls dispatch virtually.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/sprite/SpriteContainer", typeof (SpriteContainerInvoker));

		/// <summary>
		/// Only wraps existing Java objects; the invoker never creates one.
		/// </summary>
		public SpriteContainerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.talravan.android.spinkit.sprite']/class[@name='SpriteContainer']/method[@name='onCreateChild' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onCreateChild", "()[Lcom/github/talravan/android/spinkit/sprite/Sprite;", "GetOnCreateChildHandler")]
		public override unsafe global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[] OnCreateChild ()
		{
			const string __id = "onCreateChild.()[Lcom/github/talravan/android/spinkit/sprite/Sprite;";
			try {
				// The abstract variant always dispatches virtually, since no Java implementation
				// exists at the SpriteContainer level to call directly.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The returned Java array becomes a managed Sprite[], and its local reference is
				// handed over with TransferLocalRef.
				return (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite));
			} finally {
			}
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.github.talravan.android.spinkit.sprite']/class[@name='CircleLayoutContainer']"
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/sprite/CircleLayoutContainer", DoNotGenerateAcw=true)]
	public abstract class CircleLayoutContainer : global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer {

		/// <summary>
		/// Method table for the Java CircleLayoutContainer class. This class adds no methods of its
		/// own, so the table mainly sets the type used for dispatch decisions.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/sprite/CircleLayoutContainer", typeof (CircleLayoutContainer));

		/// <summary>
		/// JNI handle of the Java CircleLayoutContainer class; it hides the SpriteContainer handle.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java CircleLayoutContainer, as CircleLayoutContainerInvoker does.
		/// </summary>
		protected CircleLayoutContainer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.github.talravan.android.spinkit.sprite']/class[@name='CircleLayoutContainer']/constructor[@name='CircleLayoutContainer' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe CircleLayoutContainer () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java object is already bound, for example one created from
			// Java.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Allocates the Java counterpart of the concrete subclass being constructed, since
				// this class is abstract.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
	}

	/// <summary>
	/// Registered under the Java CircleLayoutContainer name so the runtime has a concrete type for
	/// wrapping Java instances of that abstract class that have no managed type.
	/// </summary>
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/sprite/CircleLayoutContainer", DoNotGenerateAcw=true)]
	internal class CircleLayoutContainerInvoker : global::Com.Github.Talravan.Android.Spinkit.Sprite.CircleLayoutContainer {

		/// <summary>
		/// Keyed to the invoker type, so calls on invoker instances dispatch virtually to the
		/// actual Java class.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/sprite/CircleLayoutContainer", typeof (CircleLayoutContainerInvoker));

		/// <summary>
		/// Only attaches to an existing Java object; ownership of the handle follows transfer.
		/// </summary>
		public CircleLayoutContainerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.talravan.android.spinkit.sprite']/class[@name='SpriteContainer']/method[@name='onCreateChild' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onCreateChild", "()[Lcom/github/talravan/android/spinkit/sprite/Sprite;", "GetOnCreateChildHandler")]
		public override unsafe global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[] OnCreateChild ()
		{
			const string __id = "onCreateChild.()[Lcom/github/talravan/android/spinkit/sprite/Sprite;";
			try {
				// onCreateChild is called virtually on the Java object, which runs whichever
				// concrete Java implementation the object has.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The Java array becomes a managed Sprite[]. The wrapper takes the returned local
				// reference, so none is left behind.
				return (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite));
			} finally {
			}
		}
	}
}
