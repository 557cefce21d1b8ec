/*
 * Maps a Java verifier interface onto C#. A FeedbackContent value is passed to VerifyFeedback,
 * which returns a boolean verdict, and a separate getter supplies the message text for a failed
 * verification. Each member's Register attribute names the Java method, its JNI signature and its
 * invoker handler.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Quatavo {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.quatavo']/interface[@name='FeedbackVerifier']"
	[Register ("com/quatavo/FeedbackVerifier", "", "Com.Quatavo.IFeedbackVerifierInvoker")]
	public interface IFeedbackVerifier : IJavaObject, IDisposable, IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quatavo']/interface[@name='FeedbackVerifier']/method[@name='getVerificationFailedMessage' and count(parameter)=0]"
		string VerificationFailedMessage {
			// The signature ()Ljava/lang/String; means no arguments and a java.lang.String result,
			// which surfaces as a C# string.
			[Register ("getVerificationFailedMessage", "()Ljava/lang/String;", "GetGetVerificationFailedMessageHandler:Com.Quatavo.IFeedbackVerifierInvoker, QuataVo.Android")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quatavo']/interface[@name='FeedbackVerifier']/method[@name='verifyFeedback' and count(parameter)=1 and parameter[1][@type='com.quatavo.FeedbackContent']]"
		[Register ("verifyFeedback", "(Lcom/quatavo/FeedbackContent;)Z", "GetVerifyFeedback_Lcom_quatavo_FeedbackContent_Handler:Com.Quatavo.IFeedbackVerifierInvoker, QuataVo.Android")]
		bool VerifyFeedback (global::Com.Quatavo.FeedbackContent p0);

	}
}
