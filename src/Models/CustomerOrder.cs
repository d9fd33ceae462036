/*
 * An order as placed: ship-to address, payment mode, instructions, amounts, its Cart, the chosen
 * ShippingService and a status history.
 */
namespace NorviRa.Customer.Models;

public class CustomerOrder
{
    public int Id { get; set; }
    public DateTime? CreatedOn { get; set; }
    public CustomerAddress ShipToAddress { get; set; }
    public string PaymentMode { get; set; }
    public string Instruction { get; set; }
    public decimal TotalAmount { get; set; }
    public decimal TotalShippingCost { get; set; }
    public Cart Cart { get; set; }
    public ShippingService ShippingService { get; set; }
    /// <summary>
    /// Starts as an empty list, not null, so a new order can have statuses added right away.
    /// </summary>
    public List<CustomerOrderStatus> CustomerOrderStatuses { get; set; } = new();
}
