/*
 * Turns the client's raw list response into a plain list of owners. A response the base class
 * judges unsuccessful becomes a ResponseException instead.
 */
using SelviRo.Core.Exceptions;
using SelviRo.Core.Services;
using SelviRo.HomeOwners.Models;
using SelviRo.HomeOwners.ServiceClients;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SelviRo.HomeOwners.Services
{
    /// <summary>
    /// Reads the association's home owners through the client.
    /// </summary>
    public class HomeOwnerService : ServiceBase, IHomeOwnerService
    {
        private readonly IHomeOwnerServiceClient _homeOwnerServiceClient;

        public HomeOwnerService(IHomeOwnerServiceClient homeOwnerServiceClient, IUserDataService userDataService) : base(userDataService)
        {
            _homeOwnerServiceClient = homeOwnerServiceClient;
        }

        public async Task<List<HomeOwnerModel>> ReadAll()
        {
            var response = await _homeOwnerServiceClient.GetHomeOwnerList();
            if (!GetIfRequestWasSuccessful(response))
            {
                // The message is the first validation message, or else the first exception
                // message. It is null when both lists are null or empty.
                throw new ResponseException(response.ValidationMessages?.FirstOrDefault()?.Message ?? response.ExceptionMessages?.FirstOrDefault()?.Message);
            }
            // The DTO's list has no initializer, so a missing list is replaced by an empty one and
            // callers can enumerate without a null check.
            return response.HomeOwnerListDTO ?? new List<HomeOwnerModel>();
        }
    }
}
