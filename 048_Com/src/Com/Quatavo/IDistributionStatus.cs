/*
 * Exposes a Java interface as a managed interface so that Java implementations can be read from
 * C#. Each getter's Register attribute gives the Java method name, its JNI signature and the
 * invoker handler that bridges the call. Its three read-only values report whether the feature is
 * enabled, whether an update is available, and the download URL.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Quatavo {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.quatavo']/interface[@name='DistributionStatus']"
	[Register ("com/quatavo/DistributionStatus", "", "Com.Quatavo.IDistributionStatusInvoker")]
	public interface IDistributionStatus : IJavaObject, IDisposable, IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quatavo']/interface[@name='DistributionStatus']/method[@name='getAutoUpdateDownloadUrl' and count(parameter)=0]"
		string AutoUpdateDownloadUrl {
			[Register ("getAutoUpdateDownloadUrl", "()Ljava/lang/String;", "GetGetAutoUpdateDownloadUrlHandler:Com.Quatavo.IDistributionStatusInvoker, QuataVo.Android")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quatavo']/interface[@name='DistributionStatus']/method[@name='isAutoUpdateAvailable' and count(parameter)=0]"
		bool IsAutoUpdateAvailable {
			// The signature ()Z means no arguments and a Java boolean result, which is marshaled
			// to a C# bool.
			[Register ("isAutoUpdateAvailable", "()Z", "GetIsAutoUpdateAvailableHandler:Com.Quatavo.IDistributionStatusInvoker, QuataVo.Android")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quatavo']/interface[@name='DistributionStatus']/method[@name='isEnabled' and count(parameter)=0]"
		bool IsEnabled {
			[Register ("isEnabled", "()Z", "GetIsEnabledHandler:Com.Quatavo.IDistributionStatusInvoker, QuataVo.Android")]
			get;
		}

	}
}
