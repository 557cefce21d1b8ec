/*
 * Carries a push-notification registration: device type and token, app package, user and account
 * identifiers, enable and test flags, and a user verification object. Strings and the verification
 * object stay null until set.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Config.Models;

public class PushNotificationRequestDTO : IRequestDto
{
    public string DeviceType { get; set; }

    public string DeviceToken { get; set; }

    public string AppPackageName { get; set; }

    public string UserId { get; set; }

    public string AccountNumber { get; set; }

    public bool IsEnabled { get; set; }

    public bool IsTest { get; set; }

    public UserVerificationDTO UserVerficationDTO { get; set; }
}
