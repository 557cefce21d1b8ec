using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Quatavo {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.quatavo']/interface[@name='LogEventFilter']"
	[Register ("com/quatavo/LogEventFilter", "", "Com.Quatavo.ILogEventFilterInvoker")]
	public interface ILogEventFilter : IJavaObject, IDisposable, IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quatavo']/interface[@name='LogEventFilter']/method[@name='accept' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("accept", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Z", "GetAccept_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler:Com.Quatavo.ILogEventFilterInvoker, QuataVo.Android")]
		bool Accept (string p0, string p1, string p2);

	}
}
