/*
 * Holds app-wide session state in static members. Some values live only in memory, while others
 * are persisted as strings through Xamarin.Essentials Preferences. Persisted objects are written
 * as JSON by Set<T> and read by Get<T>: a null value removes the key, and unreadable JSON falls
 * back to the default. The cached properties load from Preferences on first read. CurrentUser and
 * AuthToken work as a pair: the setter decrypts the user's IDs into CurrentUserVerificationDTO,
 * and AuthToken re-encrypts them into a new DTO for every ApiService request.
 */
using SelviRo.Core.DTOs;
using SelviRo.Core.Localization;
using SelviRo.Core.Logging;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Accounts;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Unity;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.Core.Services
{
    /// <summary>
    /// Uses Essentials.Preferences.
    /// </summary>
    public static class AppCache
    {
        /// <summary>
        /// Like _biometricToken below, an in-memory copy of a persisted value; null means it is
        /// read from Preferences on the next access.
        /// </summary>
        private static RememberMe _rememberMe;
        private static UserVerificationDTO _biometricToken;
        private static User _currentUser;
        /// <summary>
        /// This field and _isRememberMe are never written to Preferences, so their values last only
        /// while the process runs.
        /// </summary>
        private static IEnumerable<UserDto> _pmilogins;
        private static bool _isRememberMe;

        public static ObservableCollection<GroupedMenuItem> MenuItems { get; set; }

        public static IUnityContainer AppContainer { get; set; }
        public static ILogger Logger { get; set; }

        public static ResourceDictionary Resources
        {
            // Both accessors go straight to the running application's dictionary, so
            // Application.Current must exist.
            get => Xamarin.Forms.Application.Current.Resources;
            set => Xamarin.Forms.Application.Current.Resources = value;
        }

        /// <summary>
        /// RememberMe used for v1.0 and earlier where RememberMe is montly dues payment receipt.
        /// RememberedUsername is used for v1.3+ where RememberMe is username of logged in user.
        /// </summary>
        public static RememberMe RememberMe
        {
            // When the key is missing or unreadable, Get returns null, so the field stays null and
            // every later read goes back to Preferences.
            get => _rememberMe ?? (_rememberMe = Get<RememberMe>(nameof(RememberMe)));
            set
            {
                _rememberMe = value;
                // A null value removes the stored key instead of writing the JSON text null.
                Set(nameof(RememberMe), _rememberMe);
            }
        }

        public static UserVerificationDTO BiometricToken
        {
            get => _biometricToken ?? (_biometricToken = Get<UserVerificationDTO>(nameof(BiometricToken)));
            set
            {
                _biometricToken = value;
                Set(nameof(BiometricToken), value);
            }
        }

        public static string DeviceToken
        {
            // Kept as plain text (the string overload of Set), so it is read back as it is.
            get => Preferences.Get(nameof(DeviceToken), null);
            set => Set(nameof(DeviceToken), value);
        }

        /// <summary>
        /// RememberMe used for v1.0 and earlier where RememberMe is montly dues payment receipt.
        /// RememberedUsername is used for v1.3+ where RememberMe is username of logged in user.
        /// </summary>
        public static string RememberedUsername
        {
            get => Preferences.Get(nameof(RememberedUsername), null);
            // Written straight to Preferences without Set, so it is stored as plain text, like
            // DeviceToken.
            set => Preferences.Set(nameof(RememberedUsername), value);
        }

        public static bool IsOnBoardingShown
        {
            get => GetBool(ServicesConstants.PREFERENCES_ON_BOARDING_IS_SHOWN);
            set => SetBool(ServicesConstants.PREFERENCES_ON_BOARDING_IS_SHOWN, value);
        }

        public static string ApiVersion { get; set; }

        public static UserVerificationDTO CurrentUserVerificationDTO { get; set; }

        /// <summary>
        /// Builds a new DTO on every read. AssociationID, EmailAddress, PropertyID, PropertyID2 and
        /// WebLoginID are encrypted, and the rest are copied as they are; null or empty IDs become
        /// null. It throws NullReferenceException while CurrentUserVerificationDTO is null, which
        /// ApiService catches when it sets its Bearer header.
        /// </summary>
        public static UserVerificationDTO AuthToken => new UserVerificationDTO
        {
            AssociationID = EncryptionService.EncryptData(CurrentUserVerificationDTO.AssociationID),
            AssociationName = CurrentUserVerificationDTO.AssociationName,
            AccountNumber = CurrentUserVerificationDTO.AccountNumber,
            VELBERELServerName = CurrentUserVerificationDTO.VELBERELServerName,
            VELBERELName = CurrentUserVerificationDTO.VELBERELName,
            EmailAddress = EncryptionService.EncryptData(CurrentUserVerificationDTO.EmailAddress),
            FromDate = CurrentUserVerificationDTO.FromDate,
            FirstName = CurrentUserVerificationDTO.FirstName,
            IPAddress = CurrentUserVerificationDTO.IPAddress,
            LastName = CurrentUserVerificationDTO.LastName,
            Password = CurrentUserVerificationDTO.Password,
            PropertyAddress = CurrentUserVerificationDTO.PropertyAddress,
            PaymentAmount = CurrentUserVerificationDTO.PaymentAmount,
            PropertyID = EncryptionService.EncryptData(CurrentUserVerificationDTO.PropertyID),
            PropertyID2 = EncryptionService.EncryptData(CurrentUserVerificationDTO.PropertyID2),
            ToDate = CurrentUserVerificationDTO.ToDate,
            WebLoginID = EncryptionService.EncryptData(CurrentUserVerificationDTO.WebLoginID)
        };

        public static User CurrentUser
        {
            get => _currentUser;
            set
            {
                // Decrypts in place on the object passed in, so the caller's User changes too, and
                // a null value throws. A value that fails to decrypt comes back unchanged from
                // DecryptData, so IDs that are already plain pass through.
                value.AssociationID = EncryptionService.DecryptData(value.AssociationID);

                value.UserDto.AssociationID = EncryptionService.DecryptData(value.UserDto.AssociationID);
                value.UserDto.PropertyID = EncryptionService.DecryptData(value.UserDto.PropertyID);
                value.UserDto.WebEmailAddress = EncryptionService.DecryptData(value.UserDto.WebEmailAddress);
                value.UserDto.WebLoginID = EncryptionService.DecryptData(value.UserDto.WebLoginID);

                // Created on first assignment; after that the existing DTO is updated, keeping its
                // other fields such as email and password.
                CurrentUserVerificationDTO = (CurrentUserVerificationDTO == null) ? new UserVerificationDTO() : CurrentUserVerificationDTO;

                // These plain IDs are what AuthToken encrypts again for each request.
                CurrentUserVerificationDTO.AssociationID = value.AssociationID;
                CurrentUserVerificationDTO.PropertyID = value.UserDto.PropertyID;
                CurrentUserVerificationDTO.WebLoginID = value.UserDto.WebLoginID;

                _currentUser = value;
            }
        }

        /// <summary>
        /// Stores list of multiple logins after SelectAccounts API request.
        /// </summary>
        public static IEnumerable<UserDto> JALVEVOLogins
        {
            get => _pmilogins;
            set => _pmilogins = value;
        }

        public static bool IsRememberMe
        {
            get => _isRememberMe;
            set => _isRememberMe = value;
        }

        /// <summary>
        /// Goes through Set&lt;T&gt;, so true is stored as the JSON text "true", which is exactly
        /// the string GetBool compares against.
        /// </summary>
        private static void SetBool(string key, bool value)
        {
            Set(key, value);
        }

        public static bool GetBool(string key, bool defaultValue = false)
        {
            try
            {
                // The default is passed in as "true" or "false", so a missing key compares back to
                // defaultValue. Example: with no entry and defaultValue false, "false" is not
                // "true", giving false.
                return Preferences.Get(key, defaultValue ? "true" : "false") == "true";
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return defaultValue;
            }
        }

        /// <summary>
        /// A missing or empty entry, invalid JSON or any other failure all yield defaultValue, so
        /// callers never see an exception from here.
        /// </summary>
        private static T Get<T>(string key, T defaultValue)
        {
            try
            {
                var objectString = Preferences.Get(key, null);
                return objectString != null && !String.IsNullOrEmpty(objectString)
                    ? JsonConvert.DeserializeObject<T>(objectString)
                    : defaultValue;
            }
            catch (JsonReaderException)
            {
                // when stringified the object has changed and can no longer be deserialized
                return defaultValue;
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        private static T Get<T>(string key)
        {
            return Get(key, default(T));
        }

        /// <summary>
        /// String arguments pick the non-generic overload below and are stored without JSON quotes.
        /// Every other type is stored as JSON.
        /// </summary>
        private static void Set<T>(string key, T preference)
        {
            if (preference == null)
            {
                Remove(key);
                return;
            }

            Preferences.Set(key, JsonConvert.SerializeObject(preference));
        }

        private static void Set(string key, string preference)
        {
            if (preference == null)
            {
                Remove(key);
                return;
            }

            Preferences.Set(key, preference);
        }

        private static void Remove(string key)
        {
            Preferences.Remove(key);
        }
    }
}
