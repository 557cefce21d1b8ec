/*
 * Request body for saving interest groups. ProfileService.UpdateInterestGroups fills
 * LstSelectedInterestGroup with only the checked groups, so an empty list is sent when none are
 * checked, and it leaves UserVerficationDTO unset.
 */
using System.Collections.Generic;
using AutoMapper;
using SelviRo.Calendar.DTOs;
using SelviRo.Config.Services;
using SelviRo.Core.DTOs;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Profile.DTOs;
using SelviRo.Profile.DTOs.ArcEmail;
using SelviRo.Profile.Models;
using SelviRo.Profile.Models.ArcEmail;
using SelviRo.Profile.Models.Notification;
using SelviRo.Profile.ServiceClients;
using Prism.Logging;
using Xamarin.CommunityToolkit.Initializer;

namespace SelviRo.Profile.DTOs
{
    public class InterestGroupSaveRequestDTO : IRequestDto
    {
        public List<InterestGroupDTO> LstSelectedInterestGroup { get; set; }

        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
