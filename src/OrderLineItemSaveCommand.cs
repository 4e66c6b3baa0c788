/*
 * Request data for saving one line item, answered with an OrderLineItemDto; the handler copies
 * these properties onto an OrderLineItem by matching names, so a renamed property is no longer
 * copied.
 */
using System.ComponentModel.DataAnnotations;
using MediatR;
using GALREVAN.OrderService.Entities.Enums;

namespace GALREVAN.OrderService.Domain;

public class OrderLineItemSaveCommand : BaseOrderCommand, IRequest<OrderLineItemDto>
{
    /// <summary>
    /// Used to load the order; if no order is found, the handler throws
    /// ArgumentException("OrderNotFound").
    /// </summary>
    public Guid OrderId { get; set; }
        
    public Guid OrderFormId { get; set; } 
    
    [StringLength(100)]
    public string? CustomerId { get; set; }
    
    [StringLength(200)]
    public string? CustomerName { get; set; }

    /// <summary>
    /// Passed as the match key to ReplaceOrAdd, and used again to pick the saved item out of the
    /// order the save returns.
    /// </summary>
    public Guid LineItemId { get; set; } 
        
    [MaxLength(50)]
    public string? ItemId { get; set; } 
        
    [MaxLength(255)]
    public string? ItemName { get; set; }
    
    [MaxLength(500)]
    public string? ItemDescription { get; set; }
    
    public double Quantity { get; set; }

    public double PlacedPrice { get; set; }
    
    public double ListPrice { get; set; }
    
    public double LineItemDiscountAmount { get; set; }
    
    public double OrderLevelDiscountAmount { get; set; }
    
    public double ExtendPrice { get; set; }
    
    public double SaleTax { get; set; }
    
    public string? Description { get; set; }
        
    public string? Unit { get; set; }
    
    public OrderStatusEnum OrderStatusObj { get; set; }
    
    public string? MetaContentType { get; set; }
    
    /// <summary>
    /// Metadata do Pedido.
    /// </summary>
    public List<Framework.Entities.Metadata.MetadataValue>? MetadataContentObjs { get; set; }
}
