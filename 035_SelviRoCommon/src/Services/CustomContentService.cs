using AutoMapper;
using SelviRo.Common.ServiceClients;
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using System;
using System.Threading.Tasks;

namespace SelviRo.Common.Services
{
    /// <summary>
    /// Custom content service
    /// </summary>
    public class CustomContentService : ServiceBase, ICustomContentService
    {
        private readonly ICustomContentServiceClient _customContentService;
        private readonly IMapper _mapperService;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomContentService"/> class.
        /// </summary>
        /// <param name="customContentService">The custom content service client.</param>
        /// <param name="userDataService">The user data service.</param>
        /// <param name="mapperService">The mapper service.</param>
        public CustomContentService(ICustomContentServiceClient customContentService,
                    IUserDataService userDataService,
                    IMapper mapperService) : base(userDataService)
        {
            _customContentService = customContentService;
            _mapperService = mapperService;
        }

        /// <summary>
        /// Gets the custom content data.
        /// </summary>
        /// <returns></returns>
        public async Task<CustomContentResponseModel> GetAllCustomContentString()
        {
            // Needs an AutoMapper map from CustomContentResponseDTO to CustomContentResponseModel,
            // or Map throws at runtime.
            CustomContentResponseDTO customContentResponseDTO = await _customContentService.GetAllCustomContentString();
            return _mapperService.Map<CustomContentResponseModel>(customContentResponseDTO);
        }

        /// <summary>
        /// Gets custom content data by identifier.
        /// </summary>
        /// <param name="docId">The document identifier.</param>
        /// <param name="docIdString">The document identifier as a string.</param>
        /// <param name="associationId">The association identifier.</param>
        /// <returns></returns>
        public async Task<CustomcontentByIDResponseModel> GetCustomContentByDocumentIdString(int docId, string docIdString, int associationId)
        {
            // The numeric id, its string form and the association id are forwarded as given. This
            // method does not check that docId and docIdString agree.
            CustomcontentByIDResponse customContentResponseDTO = await _customContentService.GetCustomContentByDocumentIdString(docId, docIdString, associationId);
            // With AutoMapper's default settings, a null response maps to a null model.
            return _mapperService.Map<CustomcontentByIDResponseModel>(customContentResponseDTO);
        }
    }
}
