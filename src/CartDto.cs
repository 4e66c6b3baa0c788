/*
 * The cart result type returned by every command shown; it adds no members of its own to OrderDto.
 */
using GALREVAN.Framework.Entities.Interfaces;
using GALREVAN.Framework.Entities.Metadata;
using GALREVAN.OrderService.Entities.Interfaces;
using GALREVAN.OrderService.Entities;

namespace GALREVAN.OrderService.Domain
{
    public class CartDto : OrderDto, IOrderGroup, IBaseEntity, IApplicationEntity, IMetadataContentObjs
    {
    }
}
