/*
 * A shipping offer: its cost type, weight range, base rate, per-kilogram rate and an optional
 * maximum speed.
 */
namespace NorviRa.Customer.Models;

public class ShippingService
{
    public int Id { get; set; }
    public string Name { get; set; }
    public ShippingCostType CostType { get; set; }
    public decimal MinWeight { get; set; }
    public decimal MaxWeight { get; set; }
    public decimal BaseRate { get; set; }
    public decimal RatePerKg { get; set; }
    public int? MaxShippingSpeed { get; set; }
}
