/*
 * Plain unit tests of the Core rules, with no app fixture. They cover the static and instance
 * encryption calls, the Check method of each form validation rule, and how ValidatableObject
 * collects its first error. They also cover the confirmation rule, which marks the password field
 * as well, and the HTTP client's URL joining.
 */
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Services.HttpClients;
using SelviRo.Core.Validation;
using Xunit;

namespace SelviRo.Tests.Core;

/// <summary>
/// The Core rules the jobs rest on: encryption of ids, the form validation rules and URL joining.
/// </summary>
public class CoreRulesTests
{
    [Fact]
    public void Encryption_round_trips_and_leaves_plain_text_as_it_is()
    {
        // The cipher must differ from the plain text, and decrypting it must restore the text
        // exactly.
        var cipher = EncryptionService.EncryptData("5125550113");
        Assert.NotEqual("5125550113", cipher);
        Assert.Equal("5125550113", EncryptionService.DecryptData(cipher));
        // Text that was never encrypted comes back unchanged.
        Assert.Equal("(512) 555-0113", EncryptionService.DecryptData("(512) 555-0113"));
        // Empty input encrypts to null, not to an empty cipher.
        Assert.Null(EncryptionService.EncryptData(""));
        // Encrypt never double-encrypts a value that is already cipher text.
        Assert.Equal(cipher, new EncryptionService().Encrypt(cipher));
    }

    /// <summary>
    /// Empty counts as valid; a minus sign or a decimal point makes the value fail.
    /// </summary>
    [Theory]
    [InlineData("", true)]
    [InlineData("12", true)]
    [InlineData("-1", false)]
    [InlineData("1.5", false)]
    public void Numeric_rule_accepts_only_digits(string value, bool valid)
    {
        Assert.Equal(valid, new NumericValidationRule("digits only").Check(value));
    }

    /// <summary>
    /// Zero on its own and any leading zero fail, and so do seven digits.
    /// </summary>
    [Theory]
    [InlineData("1", true)]
    [InlineData("999999", true)]
    [InlineData("0", false)]
    [InlineData("0123", false)]
    [InlineData("1234567", false)]
    public void Street_number_rule_takes_one_to_six_digits_without_a_leading_zero(string value, bool valid)
    {
        Assert.Equal(valid, new StreetNumberValidationRule().Check(value));
    }

    [Theory]
    [InlineData("12 Maple Ave., Apt 4/B", true)]
    [InlineData("Maple * Ave", false)]
    [InlineData("Maple@Ave", false)]
    public void Street_address_rule_refuses_special_characters(string value, bool valid)
    {
        Assert.Equal(valid, new StreetAddressValidationRule().Check(value));
    }

    [Fact]
    public void Required_rule_fails_on_blank_and_validatable_object_collects_the_message()
    {
        var field = new ValidatableObject<string>();
        field.Validations.Add(new RequiredStringValidationRule { ValidationMessage = "Name is required" });

        // Whitespace alone counts as blank.
        field.Value = "   ";
        Assert.False(field.Validate());
        // FirstError holds the message of the first rule that failed.
        Assert.Equal("Name is required", field.FirstError);

        field.Value = "Jane";
        Assert.True(field.Validate());
        // A passing Validate clears FirstError back to null.
        Assert.Null(field.FirstError);
    }

    [Fact]
    public void Confirm_rule_compares_both_fields_once_the_confirmation_is_edited()
    {
        var password = new ValidatableObject<string> { Value = "Maple#2026" };
        var confirm = new ValidatableObject<string>();
        var rule = new ConfirmValidationRule<string>(password, confirm, "The passwords differ");

        // While the confirmation is unedited, Check passes even though the two values differ.
        Assert.True(rule.Check(null));
        confirm.Value = "Maple#2025";
        Assert.False(rule.Check(confirm.Value));
        // A mismatch also marks the password field invalid, not only the confirmation.
        Assert.False(password.IsValid);
        Assert.Equal("The passwords differ", rule.ValidationMessage);

        confirm.Value = "Maple#2026";
        Assert.True(rule.Check(confirm.Value));
        // Once the values match, the password field is valid again.
        Assert.True(password.IsValid);
    }

    [Fact]
    public void Http_client_joins_the_base_url_and_a_path_with_one_slash()
    {
        var client = new SelviRo.Core.Services.HttpClients.VelberelHttpClient(new HandlerService());
        // The expected base is the configured URL with exactly one trailing slash, whatever the
        // config holds.
        var baseUrl = SelviRo.Core.AppConfig.BaseApiUrl.TrimEnd('/') + "/";
        // The path's leading slash is dropped, so the join has a single slash.
        Assert.Equal(baseUrl + "UserService/MobileLogin", client.GetUrl("/UserService/MobileLogin"));
        Assert.Equal(baseUrl + "api/Settings/app", client.GetUrl("api/Settings/app"));
    }

    /// <summary>
    /// A minimal handler service for the client's constructor; it returns a default handler.
    /// </summary>
    private class HandlerService : IHttpClientHandlerService
    {
        public System.Net.Http.HttpClientHandler GetHttpClientHandler() => new();
    }
}
