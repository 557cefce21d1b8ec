/*
 * Binds a Java listener class to managed code through JNI, so that Java can call managed overrides
 * and managed callers can reach the Java methods. Each callback has the same four parts: a static
 * delegate cache, a handler getter that fills it on first use, a static n_ method that Java enters
 * through, and a public virtual method. The n_ method looks up the managed object for the Java
 * `this` and converts the arguments, then calls the virtual method, so an override in a managed
 * subclass runs. If the virtual method is not overridden, it calls the Java method through the
 * shared `_members` by its name and signature string. The public constructor creates the Java
 * object only when no handle exists yet.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Quatavo {
	[Register ("com/quatavo/SessionStateListener", DoNotGenerateAcw=true)]
	public class SessionStateListener : Java.Lang.Object {


		/// <summary>
		/// Returns the JNI class handle held by the shared `_members`, which is the same class that
		/// `ThresholdClass` reports.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Exposes `_members` so that member lookups made by the base class use the same cache as
		/// the methods below.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the Java class recorded in `_members`, paired with the managed type from
		/// `ThresholdType`.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Created once for the whole type. Every `InvokeVirtualVoidMethod` call below looks up its
		/// Java method through this object, so the class name given here has to match the one in
		/// the `Register` attribute on the class.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/quatavo/SessionStateListener", typeof (SessionStateListener));
		// Metadata.xml XPath class reference: path="/api/package[@name='com.quatavo']/class[@name='SessionStateListener']"
		protected SessionStateListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Holds the delegate that Java callbacks use. It stays null until the handler getter first
		/// runs.
		/// </summary>
		static Delegate? cb_onAutoUpdateAvailable_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate on the first request and returns the cached one after that. No lock
		/// is taken, so two threads making the first call at the same time can each build a
		/// delegate, and the last one assigned is kept.
		/// </summary>
		static Delegate GetOnAutoUpdateAvailable_Ljava_lang_String_Handler ()
		{
			if (cb_onAutoUpdateAvailable_Ljava_lang_String_ == null)
				cb_onAutoUpdateAvailable_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnAutoUpdateAvailable_Ljava_lang_String_);
			return cb_onAutoUpdateAvailable_Ljava_lang_String_;
		}

		/// <summary>
		/// Called from Java. It finds the managed object for `native__this` without taking
		/// ownership of the reference, turns the Java string into a .NET string, and calls the
		/// virtual method, which dispatches to any managed override.
		/// </summary>
		static void n_OnAutoUpdateAvailable_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Quatavo.SessionStateListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.OnAutoUpdateAvailable (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Links the Java name `onAutoUpdateAvailable` and its JNI signature to the handler getter
		/// named here, which supplies the entry point for calls from Java.
		/// </summary>
		[Register ("onAutoUpdateAvailable", "(Ljava/lang/String;)V", "GetOnAutoUpdateAvailable_Ljava_lang_String_Handler")]
		public virtual unsafe void OnAutoUpdateAvailable (string? p0)
		{
			// Makes a Java string local reference from `p0`. The `finally` block deletes it even
			// if the Java call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Makes a single argument slot on the stack to match the one parameter in the
				// signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// The lookup key is the method name and its JNI signature joined by a dot. The key
				// must match the Java declaration exactly or the lookup fails.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onAutoUpdateAvailable.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate? cb_onAutoUpdateDismissed;
#pragma warning disable 0169
		static Delegate GetOnAutoUpdateDismissedHandler ()
		{
			if (cb_onAutoUpdateDismissed == null)
				cb_onAutoUpdateDismissed = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnAutoUpdateDismissed);
			return cb_onAutoUpdateDismissed;
		}

		/// <summary>
		/// Has the same shape as the other parameterless trampolines: it resolves the peer without
		/// taking ownership, then forwards the call.
		/// </summary>
		static void n_OnAutoUpdateDismissed (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Quatavo.SessionStateListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnAutoUpdateDismissed ();
		}
#pragma warning restore 0169

		[Register ("onAutoUpdateDismissed", "()V", "GetOnAutoUpdateDismissedHandler")]
		public virtual unsafe void OnAutoUpdateDismissed ()
		{
			// No arguments are needed, so `null` is passed in place of an argument array.
			const string __id = "onAutoUpdateDismissed.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		static Delegate? cb_onAutoUpdateDownloadFailed;
#pragma warning disable 0169
		static Delegate GetOnAutoUpdateDownloadFailedHandler ()
		{
			if (cb_onAutoUpdateDownloadFailed == null)
				cb_onAutoUpdateDownloadFailed = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnAutoUpdateDownloadFailed);
			return cb_onAutoUpdateDownloadFailed;
		}

		static void n_OnAutoUpdateDownloadFailed (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Quatavo.SessionStateListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnAutoUpdateDownloadFailed ();
		}
#pragma warning restore 0169

		[Register ("onAutoUpdateDownloadFailed", "()V", "GetOnAutoUpdateDownloadFailedHandler")]
		public virtual unsafe void OnAutoUpdateDownloadFailed ()
		{
			const string __id = "onAutoUpdateDownloadFailed.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		static Delegate? cb_onAutoUpdateDownloadStarted;
#pragma warning disable 0169
		static Delegate GetOnAutoUpdateDownloadStartedHandler ()
		{
			if (cb_onAutoUpdateDownloadStarted == null)
				cb_onAutoUpdateDownloadStarted = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnAutoUpdateDownloadStarted);
			return cb_onAutoUpdateDownloadStarted;
		}

		static void n_OnAutoUpdateDownloadStarted (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Quatavo.SessionStateListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnAutoUpdateDownloadStarted ();
		}
#pragma warning restore 0169

		[Register ("onAutoUpdateDownloadStarted", "()V", "GetOnAutoUpdateDownloadStartedHandler")]
		public virtual unsafe void OnAutoUpdateDownloadStarted ()
		{
			const string __id = "onAutoUpdateDownloadStarted.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		static Delegate? cb_onNoAutoUpdateAvailable;
#pragma warning disable 0169
		static Delegate GetOnNoAutoUpdateAvailableHandler ()
		{
			if (cb_onNoAutoUpdateAvailable == null)
				cb_onNoAutoUpdateAvailable = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnNoAutoUpdateAvailable);
			return cb_onNoAutoUpdateAvailable;
		}

		static void n_OnNoAutoUpdateAvailable (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Quatavo.SessionStateListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnNoAutoUpdateAvailable ();
		}
#pragma warning restore 0169

		[Register ("onNoAutoUpdateAvailable", "()V", "GetOnNoAutoUpdateAvailableHandler")]
		public virtual unsafe void OnNoAutoUpdateAvailable ()
		{
			const string __id = "onNoAutoUpdateAvailable.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		static Delegate? cb_onSessionFailed;
#pragma warning disable 0169
		static Delegate GetOnSessionFailedHandler ()
		{
			if (cb_onSessionFailed == null)
				cb_onSessionFailed = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnSessionFailed);
			return cb_onSessionFailed;
		}

		static void n_OnSessionFailed (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Quatavo.SessionStateListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnSessionFailed ();
		}
#pragma warning restore 0169

		[Register ("onSessionFailed", "()V", "GetOnSessionFailedHandler")]
		public virtual unsafe void OnSessionFailed ()
		{
			const string __id = "onSessionFailed.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		static Delegate? cb_onSessionLengthReached_F;
#pragma warning disable 0169
		static Delegate GetOnSessionLengthReached_FHandler ()
		{
			if (cb_onSessionLengthReached_F == null)
				cb_onSessionLengthReached_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_OnSessionLengthReached_F);
			return cb_onSessionLengthReached_F;
		}

		/// <summary>
		/// A Java `float` arrives as a plain .NET `float`, so it needs no conversion.
		/// </summary>
		static void n_OnSessionLengthReached_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Quatavo.SessionStateListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnSessionLengthReached (p0);
		}
#pragma warning restore 0169

		[Register ("onSessionLengthReached", "(F)V", "GetOnSessionLengthReached_FHandler")]
		public virtual unsafe void OnSessionLengthReached (float p0)
		{
			const string __id = "onSessionLengthReached.(F)V";
			// The float is passed by value. No JNI reference is created, so this method has no
			// `try/finally` cleanup, unlike the methods that take a string.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		static Delegate? cb_onSessionStarted_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetOnSessionStarted_Ljava_lang_String_Handler ()
		{
			if (cb_onSessionStarted_Ljava_lang_String_ == null)
				cb_onSessionStarted_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnSessionStarted_Ljava_lang_String_);
			return cb_onSessionStarted_Ljava_lang_String_;
		}

		static void n_OnSessionStarted_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Quatavo.SessionStateListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Uses `DoNotTransfer` because the local reference belongs to the Java caller.
			var p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.OnSessionStarted (p0);
		}
#pragma warning restore 0169

		[Register ("onSessionStarted", "(Ljava/lang/String;)V", "GetOnSessionStarted_Ljava_lang_String_Handler")]
		public virtual unsafe void OnSessionStarted (string? p0)
		{
			// Does the same string round trip as `OnAutoUpdateAvailable`: it creates a local
			// reference, passes it, and always deletes it in `finally`.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onSessionStarted.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate? cb_onSessionStopped;
#pragma warning disable 0169
		static Delegate GetOnSessionStoppedHandler ()
		{
			if (cb_onSessionStopped == null)
				cb_onSessionStopped = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnSessionStopped);
			return cb_onSessionStopped;
		}

		static void n_OnSessionStopped (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Quatavo.SessionStateListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnSessionStopped ();
		}
#pragma warning restore 0169

		[Register ("onSessionStopped", "()V", "GetOnSessionStoppedHandler")]
		public virtual unsafe void OnSessionStopped ()
		{
			const string __id = "onSessionStopped.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Default constructor. The base is given a zero handle so that this constructor decides
		/// whether a Java object has to be created.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe SessionStateListener () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle here means a Java instance is already bound to this object, so
			// creating another one is skipped.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";

			try {
				// Passes the runtime type of `this`, which may be a managed subclass rather than
				// `SessionStateListener`, so that the matching Java class is instantiated.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				// Takes ownership of the local reference returned by the start call, so the object
				// holds its own handle before construction finishes.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Finishes construction using the same `()V` signature. It must run after `SetHandle`,
			// because it works on the handle that was just stored.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

	}
}
