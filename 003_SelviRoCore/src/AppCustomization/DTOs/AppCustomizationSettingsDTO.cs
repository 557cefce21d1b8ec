/*
 * Carries an app's customization settings: onboarding screens, menu, icon and button colors,
 * title, font, images and a few service values. Six color properties start at fixed hex strings,
 * while ButtonColor, ButtonTextColor and PrimaryMenuColor start null.
 */
using System;
using System.Collections.Generic;

namespace SelviRo.Core.AppCustomization.DTOs
{
    public class AppCustomizationSettingsDTO
    {
        public IEnumerable<AppOnBoardingScreenDTO> OnBoardingScreens { get; set; }
        /// <summary>
        /// Colors are "#RRGGBB" strings; these defaults hold only until a value is assigned, so an
        /// explicitly assigned null replaces them.
        /// </summary>
        public string IconColor { get; set; } = "#D3D3D3";
        public string PrimaryMenuTextColor { get; set; } = "#D3D3D3";
        public string SecondaryMenuColor { get; set; } = "#FF0000";
        public string SecondaryMenuTextColor { get; set; } = "#FFFFFF";
        public string SectionMenuHeaderColor { get; set; } = "#2C8686";
        public string SectionMenuHeaderFontColor { get; set; } = "#FFFFFF";
        public int BackgroundMessageInterval { get; set; }
        public string ApiVersion { get; set; }
        public string FranchiseId { get; set; }
        public string RevoPayUrl { get; set; }
        public DateTime? LastModifyDateTime { get; set; }
        public bool HasUpdate { get; set; } = false;
        /// <summary>
        /// Images travel as raw bytes; the *MediaType strings are separate properties and nothing
        /// here keeps them in step with the bytes.
        /// </summary>
        public byte[] AppLogo { get; set; }
        public byte[] LoginBackgroundImage { get; set; }
        public byte[] SideMenuLogo { get; set; }
        public string AppLogoMediaType { get; set; }
        public string AppTitle { get; set; }
        public string ButtonColor { get; set; }
        public string ButtonTextColor { get; set; }
        public string FontFamily { get; set; }
        public string LoginBackgroundMediaType { get; set; }
        public string PrimaryMenuColor { get; set; }
        public string SideMenuMediaType { get; set; }
    }
}
