/*
 * Binds two Java classes, one per namespace, to managed peers over JNI. Each class keeps a static
 * member table that finds its Java class. Its handle properties read from that table, and its
 * constructor uses it to create the Java object. The two classes differ only in the Java class
 * name they bind.
 */
using System;

namespace Com.Quatavo.Sdk.Feature.Autoupdate {
	/// <summary>
	/// DoNotGenerateAcw=true means no Android callable wrapper is produced, so this peer wraps the
	/// existing Java class.
	/// </summary>
	[global::Android.Runtime.Register ("com/quatavo/sdk/feature/autoupdate/R", DoNotGenerateAcw=true)]
	public sealed class R : global::Java.Lang.Object {

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Static and shared by every instance, so class_ref, ThresholdClass and ThresholdType all
		/// resolve the same Java class.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/quatavo/sdk/feature/autoupdate/R", typeof (R));
		/// <summary>
		/// Wraps an already existing Java object; transfer decides whether this peer takes
		/// ownership of the reference.
		/// </summary>
		internal R (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public R () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// When a Java object is already attached to this peer, none is created.
			if (Handle != IntPtr.Zero)
				return;

			// Calls the Java no-argument constructor "()V" and returns a local reference.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// SetHandle runs between the two calls, so FinishCreateInstance gets a peer already
			// bound to the new object.
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

	}
}

namespace Com.Quatavo.Sdk.Shell {
	/// <summary>
	/// Same binding pattern as above, for the shell package's Java class.
	/// </summary>
	[global::Android.Runtime.Register ("com/quatavo/sdk/shell/R", DoNotGenerateAcw=true)]
	public sealed class R : global::Java.Lang.Object {

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/quatavo/sdk/shell/R", typeof (R));
		internal R (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public R () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a handle already exists, exactly as the first class does.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

	}
}
