using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Quatavo {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.quatavo']/interface[@name='DistributionStatusListener']"
	[Register ("com/quatavo/DistributionStatusListener", "", "Com.Quatavo.IDistributionStatusListenerInvoker")]
	public interface IDistributionStatusListener : IJavaObject, IDisposable, IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quatavo']/interface[@name='DistributionStatusListener']/method[@name='onResponse' and count(parameter)=1 and parameter[1][@type='com.quatavo.DistributionStatus']]"
		[Register ("onResponse", "(Lcom/quatavo/DistributionStatus;)V", "GetOnResponse_Lcom_quatavo_DistributionStatus_Handler:Com.Quatavo.IDistributionStatusListenerInvoker, QuataVo.Android")]
		void OnResponse (global::Com.Quatavo.IDistributionStatus p0);

	}
}
