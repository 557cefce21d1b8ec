/*
 * Turns the raw dashboard response into the view-level DashboardDataModel. GetDashboardData awaits
 * the service client call, then maps the DTO with AutoMapper. Both collaborators arrive through
 * the constructor. The user data service is only handed on to ServiceBase.
 */
using AutoMapper;
using SelviRo.Core.Services;
using SelviRo.Dashboard.Models;
using SelviRo.Dashboard.Services.DTOs;
using SelviRo.Dashboard.Services.ServiceClients;
using System;
using System.Threading.Tasks;

namespace SelviRo.Dashboard.Services.Services
{
    public class DashboardService : ServiceBase, IDashboardService
    {
        private readonly IMapper _mapperService;
        private readonly IDashboardServiceClient _serviceClient;
        public DashboardService(IMapper mapperService, IDashboardServiceClient serviceClient, IUserDataService userDataService) : base(userDataService)
        {
            _mapperService = mapperService;
            _serviceClient = serviceClient;
        }

        public async Task<DashboardDataModel> GetDashboardData()
        {
            UserProfileResponseDTO response = await _serviceClient.GetUserDashboardData();
            return _mapperService.Map<DashboardDataModel>(response);
        }
    }
}
