/*
 * Registers AutoMapper maps that turn board overview and work order response DTOs into their
 * response models. Each of the four maps pairs one DTO type with one model type and copies a
 * single list member across, and that member has the same name on both sides.
 */
using AutoMapper;
using SelviRo.BoardOverview.DTOs;
using SelviRo.BoardOverview.Models.BoardAccountReceivables;
using SelviRo.Core;
using SelviRo.Core.Models;
using SelviRo.WorkOrder.DTOs;

namespace SelviRo.Modules
{
    public partial class BoardOverviewModule : VelberelModuleBase
    {
        /// <summary>
        /// Adds the maps to the shared configuration expression, so these types can only be mapped
        /// once this has run and the configuration is built.
        /// </summary>
        public override void RegisterMappings(IMapperConfigurationExpression expression)
        {
            // Only the list member is mapped explicitly; AutoMapper converts its elements through
            // whatever element maps exist in the same configuration.
            expression.CreateMap<BoardTaskViolationsResponseDTO, BoardTaskViolationsResponseModel>()
                                  .ForMember(tar => tar.BoardTaskViolationsListResponse,
                                             act => act.MapFrom(src => src.BoardTaskViolationsListResponse));


            expression.CreateMap<WorkOrderListResponseDTO, WorkOrderListResponseModel>()
                          .ForMember(tar => tar.WorkOrderDtoList,
                                     act => act.MapFrom(src => src.WorkOrderDtoList));

            expression.CreateMap<BoardTaskCollectionResponseDTO, BoardTaskCollectionResponseModel>()
                         .ForMember(tar => tar.ListCollectionDTO,
                                    act => act.MapFrom(src => src.ListCollectionDTO));

            expression.CreateMap<AccountLeaderResponseDTO, AccountLeaderResponseModel>()
                         .ForMember(tar => tar.ListLedgerPropertyDTO,
                                    act => act.MapFrom(src => src.ListLedgerPropertyDTO));
        }
    }
}
