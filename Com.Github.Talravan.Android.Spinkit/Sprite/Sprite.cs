/*
 * Binds the SpinKit Java sprite classes to managed types so that Android can draw them and C# code
 * can call them. Sprite declares colour, self-drawing and animation creation as abstract.
 * ShapeSprite supplies colour and DrawSelf by calling Java and leaves DrawShape open. RectSprite
 * supplies DrawShape and the animation. Every implemented member packs its arguments into
 * JniArgumentValue slots and invokes the Java method named by a "name.signature" string through
 * its class's JniPeerMembers table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Github.Talravan.Android.Spinkit.Sprite {
	/// <summary>
	/// Base of every SpinKit shape: a drawable with a colour that draws itself and makes its own
	/// animation. The Drawable members forward to the Java class.
	/// </summary>
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/sprite/Sprite", DoNotGenerateAcw=true)]
	public abstract class Sprite : global::Android.Graphics.Drawables.Drawable {

		/// <summary>
		/// Looks up Java methods of the Sprite Java class by their "name.signature" key; each
		/// subclass declares its own table under the same name.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/sprite/Sprite", typeof (Sprite));

		/// <summary>
		/// Wraps an existing Java object; the subclasses' own constructors create theirs.
		/// </summary>
		protected Sprite (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Colours travel as a Java int; ShapeSprite's override reads and writes them through Java
		/// getColor and setColor.
		/// </summary>
		public abstract int Color {
			[global::Android.Runtime.Register ("getColor", "()I", "")] get;
			[global::Android.Runtime.Register ("setColor", "(I)V", "")] set;
		}

		[global::Android.Runtime.Register ("drawSelf", "(Landroid/graphics/Canvas;)V", "")]
		protected abstract void DrawSelf (global::Android.Graphics.Canvas p0);

		/// <summary>
		/// Returns the animator that drives this sprite; RectSprite's override obtains it from the
		/// Java method.
		/// </summary>
		[global::Android.Runtime.Register ("onCreateAnimation", "()Landroid/animation/ValueAnimator;", "")]
		public abstract global::Android.Animation.ValueAnimator OnCreateAnimation ();

		public override unsafe int Opacity {
			[global::Android.Runtime.Register ("getOpacity", "()I", "")]
			get {
				// getOpacity takes no arguments, so null stands for the argument buffer.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getOpacity.()I", this, null);
			}
		}

		[global::Android.Runtime.Register ("draw", "(Landroid/graphics/Canvas;)V", "")]
		public override unsafe void Draw (global::Android.Graphics.Canvas p0)
		{
			// One stack slot is enough for the single canvas argument, and it is released when the
			// method returns.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null canvas is passed as a zero handle instead of dereferencing Handle.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("draw.(Landroid/graphics/Canvas;)V", this, __args);
		}

		[global::Android.Runtime.Register ("setAlpha", "(I)V", "")]
		public override unsafe void SetAlpha (int p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The alpha int goes across unchanged; any range check is left to the Java side.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setAlpha.(I)V", this, __args);
		}

		[global::Android.Runtime.Register ("setColorFilter", "(Landroid/graphics/ColorFilter;)V", "")]
		public override unsafe void SetColorFilter (global::Android.Graphics.ColorFilter p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null filter becomes a zero handle, so callers can pass null to Java.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setColorFilter.(Landroid/graphics/ColorFilter;)V", this, __args);
		}
	}

	/// <summary>
	/// A sprite drawn as one shape with a paint: DrawSelf paints it through DrawShape.
	/// </summary>
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/sprite/ShapeSprite", DoNotGenerateAcw=true)]
	public abstract class ShapeSprite : global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite {

		/// <summary>
		/// The new modifier hides Sprite._members, so calls made here resolve against the
		/// ShapeSprite Java class.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/sprite/ShapeSprite", typeof (ShapeSprite));

		protected ShapeSprite (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public override unsafe int Color {
			[global::Android.Runtime.Register ("getColor", "()I", "")]
			get {
				// The colour comes back as the int returned by Java getColor.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getColor.()I", this, null);
			}
			[global::Android.Runtime.Register ("setColor", "(I)V", "")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setColor.(I)V", this, __args);
			}
		}

		[global::Android.Runtime.Register ("drawSelf", "(Landroid/graphics/Canvas;)V", "")]
		protected override unsafe void DrawSelf (global::Android.Graphics.Canvas p0)
		{
			// DrawSelf has one argument, the canvas, which is passed as its handle or as zero when
			// null.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("drawSelf.(Landroid/graphics/Canvas;)V", this, __args);
		}

		/// <summary>
		/// Left abstract, so each concrete shape decides how it paints the canvas with the given
		/// paint.
		/// </summary>
		[global::Android.Runtime.Register ("drawShape", "(Landroid/graphics/Canvas;Landroid/graphics/Paint;)V", "")]
		public abstract void DrawShape (global::Android.Graphics.Canvas p0, global::Android.Graphics.Paint p1);
	}

	/// <summary>
	/// A square sprite (the items of Wave, CubeGrid, FoldingCube, WanderingCubes, RotatingPlane).
	/// </summary>
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/sprite/RectSprite", DoNotGenerateAcw=true)]
	public class RectSprite : global::Com.Github.Talravan.Android.Spinkit.Sprite.ShapeSprite {

		/// <summary>
		/// Keys RectSprite's own Java methods (drawShape, onCreateAnimation) to the RectSprite Java
		/// class.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/sprite/RectSprite", typeof (RectSprite));

		protected RectSprite (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register ("drawShape", "(Landroid/graphics/Canvas;Landroid/graphics/Paint;)V", "")]
		public override unsafe void DrawShape (global::Android.Graphics.Canvas p0, global::Android.Graphics.Paint p1)
		{
			// Two slots hold the canvas and then the paint, in the order of the JNI signature.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// A null paint is sent as a zero handle, just like a null canvas.
			__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("drawShape.(Landroid/graphics/Canvas;Landroid/graphics/Paint;)V", this, __args);
		}

		[global::Android.Runtime.Register ("onCreateAnimation", "()Landroid/animation/ValueAnimator;", "")]
		public override unsafe global::Android.Animation.ValueAnimator OnCreateAnimation ()
		{
			// Java returns the animator as a local reference held in __rm.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("onCreateAnimation.()Landroid/animation/ValueAnimator;", this, null);
			// TransferLocalRef hands ownership of that local reference to the managed
			// ValueAnimator wrapper returned here.
			return global::Java.Lang.Object.GetObject<global::Android.Animation.ValueAnimator> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}
}
