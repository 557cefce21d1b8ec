/*
 * Binds a Java class named R as the managed ApiResources, with DoNotGenerateAcw set so that no
 * Java wrapper is generated for it. A static member table locates the Java class and supplies the
 * class handle and the threshold values that the runtime reads. The public constructor creates a
 * new Java instance, while the internal one wraps an existing reference.
 */
using System;
using Android.Runtime;

namespace Com.Quatavo.Sdk.Api {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.quatavo.sdk.api']/class[@name='R']"
	[global::Android.Runtime.Register ("com/quatavo/sdk/api/R", DoNotGenerateAcw=true)]
	public sealed class ApiResources : global::Java.Lang.Object {

		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/quatavo/sdk/api/R", typeof (ApiResources));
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

		internal ApiResources (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.quatavo.sdk.api']/class[@name='R']/constructor[@name='R' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ApiResources () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means this peer is already bound to a Java object, so creating a
			// second one is skipped.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}
	}
}
