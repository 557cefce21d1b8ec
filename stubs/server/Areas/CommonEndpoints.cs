// Stand-in for the app's REST backend: sign-in (mobile and franchise), password reset,
// registration, about, contact, the account's ledger and sub-ledgers, switching, adding and
// deleting accounts.
using System.Globalization;
using Newtonsoft.Json.Linq;
using SelviRo.Core.Services;

namespace SelviRo.Server.Areas;

public static class CommonEndpoints
{
    public static void Map(RouteGroupBuilder api, Store store)
    {
        api.MapPost("UserService/MobileLogin", async (HttpRequest request) =>
        {
            var criteria = await Json.Read(request) ?? new JObject();
            var user = FindUser(store, (string)criteria["EmailAddress"]);
            if (user == null || (bool?)user["Deleted"] == true
                || (string)user["Password"] != EncryptionService.DecryptData((string)criteria["Password"]))
            {
                return Refused("305", "The email address or password is incorrect.");
            }
            if ((bool?)user["TenantSignInDisabled"] == true)
            {
                return Refused("303", "Your association has turned off sign-in for tenants. Please ask your management company for access.");
            }
            var property = Caller.Properties(user, store).FirstOrDefault();
            return property == null ? Refused("005", "No account is linked to this login.") : Json.Ok(UserDto(store, user, property, request));
        });

        // Franchise sign-in: one login per account the user may sign in to, each with the server
        // it lives on; none when the credentials are wrong.
        api.MapPost("api/auth", async (HttpRequest request) =>
        {
            var criteria = await Json.Read(request) ?? new JObject();
            var user = FindUser(store, (string)criteria["EmailAddress"]);
            if (user == null || (bool?)user["Deleted"] == true || (bool?)user["TenantSignInDisabled"] == true
                || (string)user["Password"] != (string)criteria["Password"])
            {
                return Json.Ok(new JArray());
            }
            return Json.Ok(new JArray(Caller.Properties(user, store).Select(p => UserDto(store, user, p, request))));
        });

        api.MapPost("UserService/Resetpassword", async (HttpRequest request) =>
        {
            var criteria = await Json.Read(request) ?? new JObject();
            var email = EncryptionService.DecryptData((string)criteria["EmailAddressResetPassword"]) ?? (string)criteria["ResetEmail"];
            var user = FindUser(store, email?.Trim());
            if (user != null)
            {
                store.Add("passwordresets", new JObject { ["WebLoginID"] = user["WebLoginID"], ["EmailAddress"] = user["EmailAddress"], ["Requested"] = DateTime.UtcNow });
            }
            return Json.Ok(new JObject { ["IsPasswordReset"] = user != null });
        });

        api.MapPost("RegistrationService/GetAPIDynamicRegistrationOptions", () => Json.Ok(new JObject
        {
            ["WebProfileCorrespondenceParameter"] = false,
            ["WebDefaultCorrespondenceParameter"] = true,
            ["WebShowAssociationList"] = true,
            ["ShowForgotPasswordLink"] = true,
            ["ShowRememberMeCheckBox"] = true,
            ["IsAccountNumberIsMandatoryDuringRegistration"] = true,
            ["IsStreetNumberIsMandatoryDuringRegistration"] = false,
            ["AccountNumberHelptext"] = "Your account number is printed on your statement, e.g. MG-1004.",
            ["ShowRecieveCorrespondenceByEmail"] = true,
            ["ShowTenantCheckBox"] = true,
            ["EnableMemberShipDuringRegistration"] = false,
            ["LstAssociation"] = new JArray(store.Table("associations").Select(a => new JObject
            {
                ["AssociationID"] = a["AssociationID"], ["Name"] = a["Name"], ["Code"] = a["Code"]
            }))
        }));

        api.MapPost("RegistrationService/AutoMatchMethodForRegistration/", async (HttpRequest request) =>
        {
            var criteria = await Json.Read(request) ?? new JObject();
            var accountNumber = EncryptionService.DecryptData((string)criteria["AccountNumber"]);
            var lastName = EncryptionService.DecryptData((string)criteria["LastName"]);
            var property = PropertyByAccount(store, accountNumber);
            if (property == null || !string.Equals((string)property["OwnerLastName"], lastName?.Trim(), StringComparison.OrdinalIgnoreCase))
            {
                return Json.Invalid("No account matches this account number and last name.");
            }
            return Json.Ok(new JObject
            {
                ["FirstName"] = property["OwnerFirstName"],
                ["EmailAddress"] = property["OwnerEmail"],
                ["StreetNumber"] = property["StreetNumber"],
                ["StreetAddress"] = property["StreetAddress"],
                ["AdditionalAddress"] = property["AdditionalAddress"],
                ["City"] = property["City"],
                ["State"] = property["State"],
                ["Zip"] = property["Zip"],
                ["UnitNumber"] = property["Unit"],
                ["ValidationMessages"] = new JArray(),
                ["ExceptionMessages"] = new JArray()
            });
        });

        api.MapPost("RegistrationService/SaveRegistrationDetail", async (HttpRequest request) =>
        {
            var registration = await Json.Read(request) ?? new JObject();
            foreach (var field in new[] { "EmailAddress", "HomePhone", "WorkPhone", "MobilePhone" })
            {
                registration[field] = EncryptionService.DecryptData((string)registration[field]);
            }
            var email = (string)registration["EmailAddress"];
            if (string.IsNullOrWhiteSpace(email) || string.IsNullOrWhiteSpace((string)registration["LastName"]))
            {
                return Json.Error(StatusCodes.Status400BadRequest, "Last name and email address are required.");
            }
            if (FindUser(store, email) != null || store.Table("registrations").Any(r => string.Equals((string)r["EmailAddress"], email, StringComparison.OrdinalIgnoreCase)))
            {
                return Json.Error(StatusCodes.Status400BadRequest, "This email address is already registered.");
            }
            var property = PropertyByAccount(store, (string)registration["AccountNumber"]);
            if (property == null || ((int?)registration["AssociationID"] is int associationId && associationId > 0 && associationId != (int)property["AssociationID"]))
            {
                return Json.Error(StatusCodes.Status400BadRequest, "The account number was not found in the selected association.");
            }
            if (!string.Equals((string)property["OwnerLastName"], ((string)registration["LastName"]).Trim(), StringComparison.OrdinalIgnoreCase))
            {
                return Json.Error(StatusCodes.Status400BadRequest, "The last name does not match the account owner.");
            }
            registration["PropertyID"] = property["PropertyID"];
            registration["Approved"] = false;
            var row = store.Add("registrations", registration, "WebUserID");
            return Json.Ok(new JObject { ["WebUserID"] = row["WebUserID"].ToString(), ["Approved"] = false, ["Registered"] = true });
        });

        api.MapPost("UserService/GetPrivacyPolicy/", (HttpRequest request) =>
            Json.Ok(new JObject { ["PrivacyPolicyAgreement"] = EncryptionService.EncryptData(Json.Absolute(request, "/MobileAPI/legal/privacy")) }));

        api.MapPost("UserService/GetTermsandCondition/", (HttpRequest request) =>
            Json.Ok(new JObject { ["TermsAndCondition"] = EncryptionService.EncryptData(Json.Absolute(request, "/MobileAPI/legal/terms")) }));

        api.MapGet("legal/{document}", (string document) => document switch
        {
            "privacy" => Results.Content("<h1>Privacy Policy</h1><p>We keep your account data to run your association's services and share it with no one else.</p>", "text/html"),
            "terms" => Results.Content("<h1>Terms and Conditions</h1><p>Use of the app is subject to your association's governing documents.</p>", "text/html"),
            _ => Results.NotFound()
        });

        api.MapAuthPost("ProfileService/SaveContactUsInformationLoginUser", store, async (request, caller) =>
        {
            var message = await Json.Read(request) ?? new JObject();
            var missing = new[] { "Name", "eMail", "Telephone", "Details" }.Where(f => string.IsNullOrWhiteSpace((string)message[f])).ToList();
            if (missing.Any())
            {
                return Json.Ok(new JObject { ["IsSaved"] = false, ["Code"] = "400", ["Message"] = "Missing: " + string.Join(", ", missing) });
            }
            message.Remove("UserVerfication");
            message["WebLoginID"] = caller.WebLoginId;
            message["AssociationID"] = caller.AssociationId;
            message["Received"] = DateTime.UtcNow;
            store.Add("contactmessages", message);
            return Json.Ok(new JObject { ["IsSaved"] = true, ["Code"] = "200", ["Message"] = "Your message was sent." });
        });

        api.MapAuthPost("UserService/GetContactInformation", store, (request, caller) =>
        {
            var a = caller.Association;
            return Task.FromResult(Json.Ok(new JObject
            {
                ["CompanyName"] = a["CompanyName"] ?? a["Name"],
                ["Address1"] = a["Address1"],
                ["Address2"] = a["Address2"],
                ["EmailAddress"] = a["Email"],
                ["CompanyPhone"] = a["Phone"],
                ["CompanyCity"] = a["City"],
                ["CompanyState"] = a["State"],
                ["CompanyZip"] = a["Zip"]
            }));
        });

        api.MapAuthPost("UserService/GetContactAddressCompanyInfo", store, (request, caller) =>
        {
            var company = store.Table("managementcompanies")
                .FirstOrDefault(c => (c["AssociationIDs"] as JArray)?.Any(id => (int)id == caller.AssociationId) == true);
            if (company == null)
            {
                return Task.FromResult(Json.Invalid("No management company is on file for this association."));
            }
            var answer = (JObject)company.DeepClone();
            answer.Remove("AssociationIDs");
            return Task.FromResult(Json.Ok(answer));
        });

        api.MapAuthPost("ProfileService/GetAccountLeader", store, async (request, caller) =>
        {
            var criteria = await Json.Read(request) ?? new JObject();
            if (!TryDate((string)criteria["FromDate"], out var from) || !TryDate((string)criteria["ToDate"], out var to))
            {
                return Json.Error(StatusCodes.Status400BadRequest, "FromDate and ToDate must be MM/dd/yyyy.");
            }
            var lines = LedgerLines(store, caller.PropertyId).ToList();
            var previous = lines.Where(l => (DateTime)l["Trandate"] < from).Sum(l => (decimal)l["Amount"]);
            var inRange = lines.Where(l => (DateTime)l["Trandate"] >= from && (DateTime)l["Trandate"] < to.AddDays(1))
                .OrderBy(l => (DateTime)l["Trandate"]).ThenBy(l => (int)l["PropertyTranId"]);
            return Json.Ok(new JObject
            {
                ["PreviousBalance"] = previous,
                ["ListLedgerPropertyDTO"] = new JArray(inRange.Select(l => (JObject)l.DeepClone())),
                ["IsPaymentBlocked"] = (bool?)caller.Property["IsPaymentBlocked"] == true,
                ["IsAssociationPaymentBlocked"] = false,
                ["BlockedPaymentOptions"] = 0,
                ["ShowACHActiveFlag"] = false
            });
        });

        api.MapGet("api/Ledgers", (HttpRequest request) =>
        {
            var caller = Caller.From(request, store);
            if (caller == null)
            {
                return Json.Error(StatusCodes.Status401Unauthorized, "Not signed in.");
            }
            var until = DateTime.TryParse(request.Query["toDate"].ToString(), CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out var d) ? d : DateTime.Today;
            return Json.Ok(new JArray(LedgerBalances(store, caller, until)));
        });

        api.MapAuthPost("ProfileService/GetAllAdditionalAccount", store, (request, caller) =>
            Task.FromResult(Json.Ok(new JObject
            {
                ["LstAddionalProperty"] = new JArray(Caller.Properties(caller.User, store).Select(p => new JObject
                {
                    ["WebLoginID"] = caller.WebLoginId.ToString(),
                    ["PropertyID"] = p["PropertyID"].ToString(),
                    ["AccountNumber"] = p["AccountNumber"],
                    ["StreetNumber"] = p["StreetNumber"],
                    ["Address1"] = p["StreetAddress"],
                    ["Address2"] = p["AdditionalAddress"],
                    ["City"] = p["City"],
                    ["State"] = p["State"],
                    ["ZipCode"] = p["Zip"],
                    ["Unit"] = p["Unit"],
                    ["IsDefaultProperty"] = (int)p["PropertyID"] == caller.PropertyId
                }))
            })));

        api.MapAuthPost("ProfileService/SwitchAccount", store, async (request, caller) =>
        {
            var body = await Json.Read(request) ?? new JObject();
            var id = (string)body["SwitchAccount"]?["PropertyID"];
            int.TryParse(EncryptionService.DecryptData(id), out var propertyId);
            var property = Caller.Properties(caller.User, store).FirstOrDefault(p => (int)p["PropertyID"] == propertyId);
            return property == null ? Json.Ok(null) : Json.Ok(UserDto(store, caller.User, property, request));
        });

        api.MapAuthPost("ProfileService/AddAdditionalAccount", store, async (request, caller) =>
        {
            var account = await Json.Read(request) ?? new JObject();
            var property = PropertyByAccount(store, (string)account["AccountNumber"]);
            if (property == null || (property["StreetNumber"]?.ToString() != ((string)account["StreetNumber"])?.Trim()))
            {
                return Json.Invalid("No account matches this account number and street number.", new { Saved = false });
            }
            lock (store.Sync)
            {
                var ids = caller.User["PropertyIDs"] as JArray ?? new JArray();
                if (ids.All(i => (int)i != (int)property["PropertyID"]))
                {
                    ids.Add(property["PropertyID"]);
                    caller.User["PropertyIDs"] = ids;
                }
            }
            return Json.Ok(new JObject { ["Saved"] = true });
        });

        api.MapAuthPost("UserService/DeleteUserAccount/", store, (request, caller) =>
        {
            var recurring = store.Table("recurringpayments").Any(r => (int?)r["PropertyID"] == caller.PropertyId && (bool?)r["Deleted"] != true);
            if (!recurring)
            {
                lock (store.Sync)
                {
                    caller.User["Deleted"] = true;
                }
            }
            return Task.FromResult(Json.Ok(new JObject { ["UserDeleted"] = !recurring, ["RecurringPaymentFound"] = recurring }));
        });
    }

    /// <summary>
    /// The signed-in user as the app's UserDto carries it, for one of their accounts; the ids and
    /// the email are encrypted, and Url is this server's API base (franchise logins use it).
    /// </summary>
    public static JObject UserDto(Store store, JObject user, JObject property, HttpRequest request)
    {
        var association = store.Table("associations").First(a => (int)a["AssociationID"] == (int)property["AssociationID"]);
        var board = (user["BoardAssociations"] as JArray)?.Any(a => (int)a == (int)association["AssociationID"]) == true;
        return new JObject
        {
            ["IsLoggedIn"] = true,
            ["WebLoginID"] = EncryptionService.EncryptData(user["WebLoginID"].ToString()),
            ["AssociationID"] = EncryptionService.EncryptData(association["AssociationID"].ToString()),
            ["PropertyID"] = EncryptionService.EncryptData(property["PropertyID"].ToString()),
            ["WebEmailAddress"] = EncryptionService.EncryptData((string)user["EmailAddress"]),
            ["Password"] = EncryptionService.EncryptData((string)user["Password"]),
            ["AccountNumber"] = property["AccountNumber"],
            ["FirstName"] = user["FirstName"],
            ["LastName"] = user["LastName"],
            ["AssociationName"] = association["Name"],
            ["AssociationCode"] = association["Code"],
            ["PropertyStreetNumber"] = property["StreetNumber"],
            ["PropertyAddress1"] = property["StreetAddress"],
            ["PropertyAddress2"] = property["AdditionalAddress"],
            ["PropertyCity"] = property["City"],
            ["PropertyState"] = property["State"],
            ["PropertyZip"] = property["Zip"],
            ["PropertyUnit"] = property["Unit"],
            ["IsBoardMember"] = (bool?)user["IsBoardMember"] == true && board,
            ["IsAssociationActive"] = true,
            ["FranchiseName"] = association["FranchiseName"] ?? association["Name"],
            ["Url"] = Json.Absolute(request, "/MobileAPI/")
        };
    }

    private static IResult Refused(string code, string message) => Json.Ok(new JObject
    {
        ["IsLoggedIn"] = false,
        ["ValidationMessages"] = new JArray(new JObject { ["Code"] = code, ["Message"] = message })
    });

    private static JObject FindUser(Store store, string email) =>
        string.IsNullOrWhiteSpace(email) ? null
            : store.Table("users").FirstOrDefault(u => string.Equals((string)u["EmailAddress"], email, StringComparison.OrdinalIgnoreCase));

    private static JObject PropertyByAccount(Store store, string accountNumber) =>
        string.IsNullOrWhiteSpace(accountNumber) ? null
            : store.Table("properties").FirstOrDefault(p => string.Equals((string)p["AccountNumber"], accountNumber.Trim(), StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// The sub-ledgers of the caller's association, each with the account's balance from its ledger
    /// lines up to the end of the day until: the one source of every balance the server reports.
    /// </summary>
    public static IEnumerable<JObject> LedgerBalances(Store store, Caller caller, DateTime until)
    {
        var lines = LedgerLines(store, caller.PropertyId).Where(l => (DateTime)l["Trandate"] < until.Date.AddDays(1)).ToList();
        return store.Table("subledgers").Where(s => (int)s["AssociationID"] == caller.AssociationId).Select(s =>
        {
            var ledger = (JObject)s.DeepClone();
            ledger.Remove("AssociationID");
            ledger["Balance"] = lines.Where(l => (int?)l["SubledgerID"] == (int)s["Id"]).Sum(l => (decimal)l["Amount"]);
            return ledger;
        }).ToList();
    }

    private static IEnumerable<JObject> LedgerLines(Store store, int propertyId) =>
        store.Table("ledger").Where(l => (int)l["PropertyID"] == propertyId);

    private static bool TryDate(string text, out DateTime date) =>
        DateTime.TryParseExact(text, "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
}
