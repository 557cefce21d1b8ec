/*
 * Binds another Java class named R, here as CommonsResources, in the same way. A static
 * peer-member table resolves the Java class and backs the JNI class handle, JniPeerMembers and the
 * threshold overrides. The constructors either wrap an existing Java reference or build a new Java
 * object.
 */
using System;
using Android.Runtime;

namespace Com.Quatavo.Sdk.Commons {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.quatavo.sdk.commons']/class[@name='R']"
	[global::Android.Runtime.Register ("com/quatavo/sdk/commons/R", DoNotGenerateAcw=true)]
	public sealed class CommonsResources : global::Java.Lang.Object {
	


		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/quatavo/sdk/commons/R", typeof (CommonsResources));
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

		internal CommonsResources (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.quatavo.sdk.commons']/class[@name='R']/constructor[@name='R' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe CommonsResources () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			// TransferLocalRef hands the local JNI reference over to this peer to manage. Binding
			// the handle first gives FinishCreateInstance the peer it needs to complete
			// construction with the same ()V signature.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}
	}
}
