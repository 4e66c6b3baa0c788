/*
 * Saves one order address. The handler loads the order, maps the command onto an OrderAddress,
 * puts it into the order's Addresses list and saves the whole order through IOrderService. It then
 * maps the saved copy back to an OrderAddressDto. Every mapping goes through Mapper(), which
 * builds a new AutoMapper configuration on each call.
 */
using AutoMapper;
using MediatR;
using GALREVAN.OrderService.Business;
using System.Threading;
using System.Threading.Tasks;

namespace GALREVAN.OrderService.Domain
{
    public class OrderAddressSaveCommandHandler : IRequestHandler<OrderAddressSaveCommand, OrderAddressDto>
    {
        private readonly IOrderService _baseOrderService;

        public OrderAddressSaveCommandHandler(IOrderService baseOrderService)
        {
            _baseOrderService = baseOrderService;
        }

        /// <summary>
        /// Adds the address to its order, or replaces the one with the same OrderAddressId, saves
        /// the order and answers with the saved address.
        /// </summary>
        public virtual async Task<OrderAddressDto> Handle(OrderAddressSaveCommand command, CancellationToken cancellationToken)
        {
            // An order that is not found, or that FindAsync returns as a type other than
            // OrderGroup, ends here in an ArgumentException with the message OrderNotFound.
            var order = await _baseOrderService.FindAsync(command.ApplicationId, (OrderId)command.OrderId) as OrderGroup
                        ?? throw new ArgumentException("OrderNotFound");
            var mapper = Mapper();
            // The next line creates Addresses when the order has none, so the first address of an
            // order still lands in the list.
            var address = mapper.Map<OrderAddressSaveCommand, OrderAddress>(command);
            (order.Addresses ??= []).ReplaceOrAdd(address, x => x.OrderAddressId == address.OrderAddressId);

            var saved = (OrderGroup)await _baseOrderService.SaveAsync(command.ApplicationId, order, true, command.Actor);

            // The address is read back from the saved order, not from the command, so the answer
            // shows what SaveAsync stored. If no saved address has the id, Find gives null, and
            // because null destination values are allowed, the mapping gives null too.
            return mapper.Map<OrderAddress, OrderAddressDto>(saved.Addresses.Find(x => x.OrderAddressId == address.OrderAddressId));
        }
        private async Task<OrderGroup> MappingCommandToOrderGroup(OrderSaveCommand command)
        {
            var mapper = Mapper();
            await Task.Delay(0);
            return mapper.Map<OrderSaveCommand, OrderGroup>(command);
        }
        private async Task<OrderDto> MappingResponseToDto(OrderGroup orderGroup)
        {
            var mapper = Mapper();
            await Task.Delay(0);
            return mapper.Map<OrderGroup, OrderDto>(orderGroup);
        }
        private IMapper Mapper()
        {
            var config = new MapperConfiguration(cfg =>
            {
                cfg.AllowNullCollections = true;
                cfg.AllowNullDestinationValues = true;
                // MemberList.None turns off AutoMapper's check for unmapped members, so a field
                // found on only one side is skipped without an error.
                cfg.CreateMap<OrderGroup, OrderDto>(MemberList.None);
                cfg.CreateMap<OrderSaveCommand, OrderGroup>(MemberList.None);
                cfg.CreateMap<OrderAddressSaveCommand, OrderAddress>(MemberList.None);
                cfg.CreateMap<OrderAddress, OrderAddressDto>(MemberList.None);
            });
            return config.CreateMapper();
        }
    }
}
