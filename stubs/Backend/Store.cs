// Part of the stand-in for the shop's backend, which can't be had here.
using System.Security.Cryptography;
using System.Text.Json;
using NorviRa.Customer.Models;

namespace NorviRa.Backend;

/// <summary>A user account as the stand-in keeps it: the public profile plus what only the server knows.</summary>
public class UserRecord
{
    public AppUser Info { get; set; } = new();
    public string Password { get; set; }
    public bool Confirmed { get; set; }
    public string Code { get; set; }
    public List<CustomerAddress> Addresses { get; set; } = new();
    public List<CustomerOrder> Orders { get; set; } = new();
}

/// <summary>The in-memory data of one backend instance, loaded from seed.json. Guard every use with <see cref="Gate"/>.</summary>
public class Store
{
    public const int TokenLifetimeSeconds = 3600;

    public object Gate { get; } = new();
    public List<Banner> Banners { get; set; } = new();
    public List<Category> Categories { get; set; } = new();
    public List<Product> Products { get; set; } = new();
    public List<ShippingService> ShippingServices { get; set; } = new();
    public List<UserRecord> Users { get; } = new();

    readonly Dictionary<string, (UserRecord User, DateTime Expires)> accessTokens = new();
    readonly Dictionary<string, UserRecord> refreshTokens = new();
    int nextId = 1000; // new orders, statuses, cart items and addresses get ids from here

    public int NextId() => ++nextId;

    public static string NewCode() => RandomNumberGenerator.GetInt32(0, 1_000_000).ToString("D6");

    public UserRecord FindUser(string nameOrEmail) =>
        string.IsNullOrWhiteSpace(nameOrEmail) ? null : Users.FirstOrDefault(u =>
            string.Equals(u.Info.UserName, nameOrEmail, StringComparison.OrdinalIgnoreCase) ||
            string.Equals(u.Info.Email, nameOrEmail, StringComparison.OrdinalIgnoreCase));

    public AuthToken IssueToken(UserRecord user)
    {
        var token = new AuthToken
        {
            tokenType = "Bearer",
            accessToken = Guid.NewGuid().ToString("N"),
            expiresIn = TokenLifetimeSeconds,
            refreshToken = Guid.NewGuid().ToString("N"),
        };
        accessTokens[token.accessToken] = (user, DateTime.UtcNow.AddSeconds(TokenLifetimeSeconds));
        refreshTokens[token.refreshToken] = user;
        return token;
    }

    /// <summary>Swaps a refresh token for a new token pair; the old refresh token is dropped. Null when unknown.</summary>
    public AuthToken Refresh(string refreshToken)
    {
        if (refreshToken == null || !refreshTokens.Remove(refreshToken, out var user)) return null;
        return IssueToken(user);
    }

    public UserRecord UserOfAccessToken(string accessToken) =>
        accessToken != null && accessTokens.TryGetValue(accessToken, out var t) && t.Expires > DateTime.UtcNow ? t.User : null;

    public Category CategoryOf(Product p) => Categories.FirstOrDefault(c => c.Id == p.CategoryId);

    public ShippingService FindShipping(decimal weight, ShippingCostType type) =>
        ShippingServices.Where(s => s.CostType == type && s.MinWeight <= weight && weight <= s.MaxWeight)
            .OrderBy(s => s.MinWeight).ThenBy(s => s.Id).FirstOrDefault();

    public static decimal ShippingCost(ShippingService s, decimal weight) =>
        Math.Round(s.BaseRate + s.RatePerKg * weight, 2, MidpointRounding.AwayFromZero);

    public static ShippingService Copy(ShippingService s) => new()
    {
        Id = s.Id, Name = s.Name, CostType = s.CostType, MinWeight = s.MinWeight, MaxWeight = s.MaxWeight,
        BaseRate = s.BaseRate, RatePerKg = s.RatePerKg, MaxShippingSpeed = s.MaxShippingSpeed,
    };

    public static CustomerAddress Copy(CustomerAddress a) => new()
    {
        Id = a.Id, FirstName = a.FirstName, LastName = a.LastName, MobilePhone = a.MobilePhone,
        AddressLine = a.AddressLine, IsDefault = a.IsDefault,
    };

    // Order statuses are a fixed lookup: the id of a status type is its enum value plus one.
    public CustomerOrderStatus NewStatus(OrderStatusType type, DateTime at) =>
        new() { Id = NextId(), CreatedOn = at, OrderStatus = new OrderStatus { Id = (int)type + 1, StatusType = type } };

    public static Store Load(string path, JsonSerializerOptions json)
    {
        var seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(path), json);
        var store = new Store
        {
            Banners = seed.Banners, Categories = seed.Categories, Products = seed.Products, ShippingServices = seed.ShippingServices,
        };
        // Products carry their category once, at load, so every answer shows the same stored objects.
        foreach (var p in store.Products) p.Category = store.CategoryOf(p);
        foreach (var su in seed.Users) store.Users.Add(store.BuildUser(su));
        return store;
    }

    UserRecord BuildUser(SeedUser su)
    {
        var user = new UserRecord
        {
            Info = new AppUser
            {
                Id = su.Id ?? Guid.NewGuid().ToString(), UserName = su.UserName, Email = su.Email, FirstName = su.FirstName,
                LastName = su.LastName, PhoneNumber = su.PhoneNumber, Photo = su.Photo,
            },
            Password = su.Password, Confirmed = su.Confirmed, Addresses = su.Addresses,
        };
        foreach (var so in su.Orders) user.Orders.Add(BuildOrder(so, user));
        return user;
    }

    // Seed orders name products, attribute values and an address by id; prices, weights and totals are worked out here.
    CustomerOrder BuildOrder(SeedOrder so, UserRecord user)
    {
        var cart = new Cart { Id = NextId(), CreatedOn = so.CreatedOn, Items = new() };
        decimal weight = 0, subTotal = 0;
        foreach (var si in so.Items)
        {
            var product = Products.First(p => p.Id == si.ProductId);
            var attribute = product.ProductAttributes.First(a => a.AttributeValues.Any(v => v.Id == si.AttributeValueId));
            var value = attribute.AttributeValues.First(v => v.Id == si.AttributeValueId);
            // Same rule as the app: the maximum price when set, else the Value text.
            var price = value.UnitPriceMaximum > 0 ? value.UnitPriceMaximum : decimal.Parse(value.Value, System.Globalization.CultureInfo.InvariantCulture);
            cart.Items.Add(new CartItem
            {
                Id = NextId(), Product = product, DefaultImage = product.MediaContents.FirstOrDefault()?.Content, Price = price,
                Quantity = si.Quantity, CreatedOn = so.CreatedOn,
                Specifics = new() { new ProductSpecific { Id = value.Id, Name = attribute.Name, Description = value.Name } },
            });
            weight += (product.ShippingWeight == 0 ? 1m : product.ShippingWeight) * si.Quantity;
            subTotal += price * si.Quantity;
        }
        var shipping = FindShipping(weight, so.CostType);
        cart.ShippingTotal = ShippingCost(shipping, weight);
        var order = new CustomerOrder
        {
            Id = so.Id, CreatedOn = so.CreatedOn, PaymentMode = so.PaymentMode, Instruction = so.Instruction,
            ShipToAddress = Copy(user.Addresses.First(a => a.Id == so.AddressId)), ShippingService = Copy(shipping),
            Cart = cart, TotalShippingCost = cart.ShippingTotal, TotalAmount = subTotal + cart.ShippingTotal,
        };
        for (int i = 0; i < so.Statuses.Count; i++) order.CustomerOrderStatuses.Add(NewStatus(so.Statuses[i], so.CreatedOn.AddDays(i)));
        return order;
    }

    // Shapes used only to read seed.json.
    class Seed
    {
        public List<Banner> Banners { get; set; } = new();
        public List<Category> Categories { get; set; } = new();
        public List<Product> Products { get; set; } = new();
        public List<ShippingService> ShippingServices { get; set; } = new();
        public List<SeedUser> Users { get; set; } = new();
    }

    class SeedUser
    {
        public string Id { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public bool Confirmed { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PhoneNumber { get; set; }
        public string Photo { get; set; }
        public List<CustomerAddress> Addresses { get; set; } = new();
        public List<SeedOrder> Orders { get; set; } = new();
    }

    class SeedOrder
    {
        public int Id { get; set; }
        public DateTime CreatedOn { get; set; }
        public int AddressId { get; set; }
        public ShippingCostType CostType { get; set; }
        public string PaymentMode { get; set; }
        public string Instruction { get; set; }
        public List<OrderStatusType> Statuses { get; set; } = new();
        public List<SeedItem> Items { get; set; } = new();
    }

    class SeedItem
    {
        public int ProductId { get; set; }
        public int AttributeValueId { get; set; }
        public int Quantity { get; set; }
    }
}
