/*
 * Builds a complete HTML page that hosts the Payabli embedded card component. The page loads the
 * component script, either from the fixed sandbox address or from componentUrl, and sets it up for
 * card entry only, with ACH disabled. The name and billing fields are prefilled from the customer
 * data. A hidden submit button appears only when the component's ready callback reports true in
 * data[1]. Clicking it runs payabliExec('method'), and the component's success and error callbacks
 * call global onCallBackSuccess and onCallBackError functions, which the hosting web view has to
 * provide. Customer strings pass through EscapeJs because they sit inside single-quoted JavaScript
 * literals.
 */
using System;
using System.Text;
using SelviRo.Payments.Models.Payabli;

namespace SelviRo.Payments.ViewModels
{
    public static class PayabliCreditCardForm
    {
        /// <summary>
        /// The page is appended line by line in document order. The script tag must come before the
        /// inline script that creates the component.
        /// </summary>
        public static string GetHtml(CustomerDataModel customerData, string buttonColor, string entryPoint, string token, string componentUrl, bool useSandbox)
        {
            StringBuilder htmlSource = new StringBuilder();

            htmlSource.AppendLine("<!DOCTYPE html>");
            htmlSource.AppendLine("<html>");
            htmlSource.AppendLine("  <head>");
            htmlSource.AppendLine("    <meta content=\"viewport-fit=cover, width=device-width, initial-scale=1.0, minimum-scale=1.0, maximum-scale=1.0, user-scalable=no\" name=\"viewport\">");
            htmlSource.AppendLine("    <style>");
            htmlSource.AppendLine("      .hidden {");
            htmlSource.AppendLine("        display: none;");
            htmlSource.AppendLine("      }");
            htmlSource.AppendLine("      #pay-component-1 {");
            htmlSource.AppendLine("        max-width: 510px;");
            htmlSource.AppendLine("      }");
            htmlSource.AppendLine("      iframe {");
            htmlSource.AppendLine("        border: solid 1px transparent;");            
            htmlSource.AppendLine("      }");
            htmlSource.AppendLine("      button {");
            // The colour is placed into the CSS as given, so it must already be a valid CSS colour
            // value.
            htmlSource.AppendLine($"        background-color: {buttonColor};");
            htmlSource.AppendLine("        border: none;");
            htmlSource.AppendLine("        padding: 15px 30px;");
            htmlSource.AppendLine("        color: #ffffff;");
            htmlSource.AppendLine("        font-size: 12px;");
            htmlSource.AppendLine("        cursor: pointer;");
            htmlSource.AppendLine("        text-transform: uppercase;");
            htmlSource.AppendLine("        font-weight: bold;");
            htmlSource.AppendLine("        border-radius: 5px;");
            htmlSource.AppendLine("        width: 100%;");
            htmlSource.AppendLine("        max-width: 510px;");
            htmlSource.AppendLine("      }");
            htmlSource.AppendLine("    </style>");
            htmlSource.AppendLine("  </head>");
            htmlSource.AppendLine("  <body>");
            // This id must match rootContainer in the configuration below, since the component
            // renders into this element.
            htmlSource.AppendLine("    <div id=\"pay-component-1\"></div>");
            // Starts with the hidden class, and only the ready callback shows it.
            htmlSource.AppendLine("    <button id=\"btnx\" class=\"hidden\">Submit</button>");
            
            // The sandbox choice ignores componentUrl and loads the fixed sandbox script with a
            // data-test attribute.
            if (useSandbox) {
                htmlSource.AppendLine("    <script src=\"https://embedded-component-sandbox.payabli.com/component.js\" data-test></script>");
            }else{
                htmlSource.Append($"    <script src=\"{componentUrl}\" ></script>");
            }

            htmlSource.AppendLine("    <script>");
            htmlSource.AppendLine("      document.getElementById(\"btnx\").addEventListener(\"click\", executeAction);");
            htmlSource.AppendLine("      var payabliConfig0 = {");
            htmlSource.AppendLine("        type: \"methodEmbedded\",");
            htmlSource.AppendLine("        rootContainer: \"pay-component-1\",");
            htmlSource.AppendLine("        defaultOpen: \"card\",");
            // The token sits in single quotes and the entry point in double quotes, and neither
            // passes through EscapeJs.
            htmlSource.AppendLine($"        token: '{token}', ");
            htmlSource.AppendLine($"        entryPoint: \"{entryPoint}\",");
            htmlSource.AppendLine("        card: {");
            htmlSource.AppendLine("          enabled: true,");
            htmlSource.AppendLine("          amex: true,");
            htmlSource.AppendLine("          discover: true,");
            htmlSource.AppendLine("          visa: true,");
            htmlSource.AppendLine("          mastercard: true,");
            htmlSource.AppendLine("          inputs: {");
            htmlSource.AppendLine("            cardHolderName: {");
            htmlSource.AppendLine("              label: \"NAME ON CARD\",");
            htmlSource.AppendLine("              placeholder: \"\",");
            htmlSource.AppendLine("              floating: false,");
            // The name on card is "First Last". Example: FirstName "A" and LastName "B'C" produce
            // 'A B\'C'.
            htmlSource.AppendLine($"              value: '{EscapeJs(customerData.FirstName)} {EscapeJs(customerData.LastName)}',");
            htmlSource.AppendLine("              size: 12,");
            htmlSource.AppendLine("              row: 0,");
            htmlSource.AppendLine("              order: 0");
            htmlSource.AppendLine("            },");
            htmlSource.AppendLine("            cardNumber: {");
            htmlSource.AppendLine("              label: \"CARD NUMBER\",");
            htmlSource.AppendLine("              placeholder: \"1234 1234 1234 1234\",");
            htmlSource.AppendLine("              floating: false,");
            // Layout: the name takes size 12 on row 0, then number and expiry share row 1 and CVV
            // and zip share row 2, each at size 6, ordered by order.
            htmlSource.AppendLine("              size: 6,");
            htmlSource.AppendLine("              row: 1,");
            htmlSource.AppendLine("              order: 0");
            htmlSource.AppendLine("            },");
            htmlSource.AppendLine("            cardExpirationDate: {");
            htmlSource.AppendLine("              label: \"EXPIRATION DATE\",");
            htmlSource.AppendLine("              placeholder: \"MM / YY\",");
            htmlSource.AppendLine("              floating: false,");
            htmlSource.AppendLine("              size: 6,");
            htmlSource.AppendLine("              row: 1,");
            htmlSource.AppendLine("              order: 1");
            htmlSource.AppendLine("            },");
            htmlSource.AppendLine("            cardCvv: {");
            htmlSource.AppendLine("              label: \"CVV/CVC\",");
            htmlSource.AppendLine("              placeholder: \"CVV/CVC\",");
            htmlSource.AppendLine("              floating: false,");
            htmlSource.AppendLine("              size: 6,");
            htmlSource.AppendLine("              row: 2,");
            htmlSource.AppendLine("              order: 0");
            htmlSource.AppendLine("            },");
            htmlSource.AppendLine("            cardZipcode: {");
            htmlSource.AppendLine("              label: \"ZIP/POSTAL CODE\",");
            htmlSource.AppendLine("              placeholder: \"ZIP/POSTAL CODE\",");
            htmlSource.AppendLine("              floating: false,");
            htmlSource.AppendLine("              size: 6,");
            htmlSource.AppendLine("              row: 2,");
            htmlSource.AppendLine("              order: 1");
            htmlSource.AppendLine("            },");
            htmlSource.AppendLine("          },");
            htmlSource.AppendLine("        },");
            // ACH is turned off, so only the card form is offered.
            htmlSource.AppendLine("        ach: {");
            htmlSource.AppendLine("          enabled: false,");
            htmlSource.AppendLine("          checking: true,");
            htmlSource.AppendLine("          savings: true");
            htmlSource.AppendLine("        },");
            // customerNumber is the only customer field written without EscapeJs.
            htmlSource.AppendLine("        customerData: {");
            htmlSource.AppendLine($"            customerNumber: '{customerData.CustomerNumber}',");
            htmlSource.AppendLine($"            firstName: '{EscapeJs(customerData.FirstName)}',");
            htmlSource.AppendLine($"            lastName: '{EscapeJs(customerData.LastName)}',");
            htmlSource.AppendLine($"            billingAddress1: '{EscapeJs(customerData.BillingAddress1)}',");
            htmlSource.AppendLine($"            billingCity: '{EscapeJs(customerData.BillingCity)}',");
            htmlSource.AppendLine($"            billingState: '{EscapeJs(customerData.BillingState)}',");
            htmlSource.AppendLine($"            billingZip: '{EscapeJs(customerData.BillingZip)}',");
            htmlSource.AppendLine($"            billingPhone: '{EscapeJs(customerData.BillingPhone)}',");
            htmlSource.AppendLine($"            billingEmail: '{EscapeJs(customerData.BillingEmail)}' ");
            htmlSource.AppendLine("        },");
            // Only responseData is passed on, and that is the text OnCallBackSuccess receives as
            // data.
            htmlSource.AppendLine("        functionCallBackSuccess: function (response) {");
            htmlSource.AppendLine("          onCallBackSuccess(response.responseData);");
            htmlSource.AppendLine("        },");
            // Shows the button when data[1] is exactly true and hides it otherwise, so a form that
            // becomes invalid again loses its button.
            htmlSource.AppendLine("        functionCallBackReady: function (data) {");
            htmlSource.AppendLine("          var btn = document.getElementById(\"btnx\");");
            htmlSource.AppendLine("          if (data[1] === true) {");
            htmlSource.AppendLine("            btn.classList.remove(\"hidden\");");
            htmlSource.AppendLine("          } else {");
            htmlSource.AppendLine("            if (!btn.classList.contains(\"hidden\")) {");
            htmlSource.AppendLine("              btn.classList.add(\"hidden\");");
            htmlSource.AppendLine("            }");
            htmlSource.AppendLine("          }");
            htmlSource.AppendLine("        },");
            // The errors object is handed to onCallBackError unchanged.
            htmlSource.AppendLine("        functionCallBackError: function (errors) {");
            htmlSource.AppendLine("          onCallBackError(errors);");
            htmlSource.AppendLine("        },");
            htmlSource.AppendLine("      };");
            // Created as soon as the script runs, which works because the component script tag is
            // emitted earlier in the page.
            htmlSource.AppendLine("      var paycomponent0 = new PayabliComponent(payabliConfig0);");
            // Wired to the submit button at the top of this script, so the button asks the
            // component to submit the card as a payment method.
            htmlSource.AppendLine("      function executeAction() {");
            htmlSource.AppendLine("          paycomponent0.payabliExec('method');");
            htmlSource.AppendLine("      }");
            htmlSource.AppendLine("    </script>");
            htmlSource.AppendLine("  </body>");
            htmlSource.AppendLine("</html>");
            
            return htmlSource.ToString();
        }

        /// <summary>
        /// Null or empty values are returned as they are, and a null then appears as an empty
        /// string inside the quotes.
        /// </summary>
        private static string EscapeJs(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Backslashes are doubled first so that the backslashes added by the later
            // replacements are not doubled again. Example: a\b'c becomes a\\b\'c. "<" becomes \x3C
            // so that a value containing "</script>" cannot end the script element.
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n").Replace("<", "\\x3C");
        }
    }
}
