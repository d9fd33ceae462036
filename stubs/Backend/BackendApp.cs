// Part of the stand-in for the shop's backend, which can't be had here.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using NorviRa.Customer.Models;

namespace NorviRa.Backend;

/// <summary>
/// Builds the in-memory backend: a fresh store seeded from seed.json, the HTTP routes the app calls and the
/// message hub. Start it with <c>Create(new[] { "--urls", "http://127.0.0.1:0" })</c> and <c>StartAsync()</c>,
/// then read the bound address from <c>app.Urls</c> or <see cref="BaseUrl"/>.
/// </summary>
public static class BackendApp
{
    public static JsonSerializerOptions JsonOptions() =>
        new(JsonSerializerDefaults.Web) { Converters = { new JsonStringEnumConverter() } };

    /// <summary>The first address the started server listens on, such as "http://127.0.0.1:51234".</summary>
    public static string BaseUrl(WebApplication app) =>
        app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();

    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ApplicationName = typeof(BackendApp).Assembly.GetName().Name,
            ContentRootPath = AppContext.BaseDirectory,
        });
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.Converters.Add(new JsonStringEnumConverter()));
        builder.Services.AddSignalR();
        // Stopping sometimes waited out the default 30 s for the app's hub connections; one second is plenty here.
        builder.Services.Configure<HostOptions>(o => o.ShutdownTimeout = TimeSpan.FromSeconds(1));
        var store = Store.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"), JsonOptions());
        builder.Services.AddSingleton(store);

        var app = builder.Build();
        MapAccounts(app, store);
        MapOrders(app, store);
        MapProducts(app, store);
        app.MapHub<MessageHub>("/messagehub");
        return app;
    }

    static string Query(HttpRequest r, string key) => r.Query[key].ToString();

    static IResult Locked(Store s, Func<IResult> f) { lock (s.Gate) return f(); }

    /// <summary>Runs <paramref name="f"/> for the user of the request's bearer token, or answers 401.</summary>
    static IResult WithUser(Store s, HttpRequest r, Func<UserRecord, IResult> f) => Locked(s, () =>
    {
        var header = r.Headers.Authorization.ToString();
        var token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header[7..].Trim() : null;
        var user = s.UserOfAccessToken(token);
        return user == null ? Results.Unauthorized() : f(user);
    });

    static object IdentityResult(params (string Code, string Description)[] errors) => new
    {
        succeeded = errors.Length == 0,
        errors = errors.Select(e => new { code = e.Code, description = e.Description }),
    };

    static void MapAccounts(WebApplication app, Store s)
    {
        // Login by email or user name (the app stores the user name as the email of a new registration).
        app.MapPost("/login", (LoginModel m) => Locked(s, () =>
        {
            var user = s.FindUser(m?.email);
            return user?.Password != null && user.Password == m.password ? Results.Ok(s.IssueToken(user)) : Results.Unauthorized();
        }));
        app.MapPost("/refresh", (TokenRequest t) => Locked(s, () =>
            s.Refresh(t?.refreshToken) is { } token ? Results.Ok(token) : Results.Problem("Invalid refresh token.", statusCode: 401)));

        app.MapPost("api/Accounts/Register", (RegisterModel m) => Locked(s, () =>
        {
            if (string.IsNullOrWhiteSpace(m?.UserName) || s.FindUser(m.UserName) != null)
                return Results.BadRequest(IdentityResult(("InvalidUserName", "The user name is empty or already taken.")));
            var user = new UserRecord
            {
                Info = new AppUser
                {
                    Id = Guid.NewGuid().ToString(), UserName = m.UserName, Email = m.Email, FirstName = m.FirstName,
                    LastName = m.LastName, PhoneNumber = m.PhoneNumber,
                },
                Password = m.Password, Code = Store.NewCode(),
            };
            s.Users.Add(user);
            return Results.Ok(new VerifyPhone { Code = user.Code });
        }));
        app.MapGet("api/Accounts/GenerateConfirmCode", (HttpRequest r) => Locked(s, () =>
        {
            var user = s.FindUser(Query(r, "userName"));
            if (user == null) return Results.NotFound();
            user.Code = Store.NewCode();
            return Results.Ok(new VerifyPhone { Code = user.Code });
        }));
        app.MapGet("api/Accounts/ConfirmCode", (HttpRequest r) => Locked(s, () =>
        {
            var user = s.FindUser(Query(r, "userName"));
            if (user == null) return Results.Ok(IdentityResult(("UserNotFound", "No user has that user name.")));
            if (user.Code == null || user.Code != Query(r, "token")) return Results.Ok(IdentityResult(("InvalidToken", "Invalid token.")));
            user.Confirmed = true;
            return Results.Ok(IdentityResult());
        }));

        app.MapGet("api/Accounts/GetUserInfo", (HttpRequest r) => WithUser(s, r, u => Results.Ok(u.Info)));
        app.MapPost("api/Accounts/SetGuestPassword/{password}", (HttpRequest r, string password) => WithUser(s, r, u =>
        {
            u.Password = password;
            return Results.Ok();
        }));
        app.MapPost("api/Accounts/CreateGuestUser", (HttpRequest r) => Locked(s, () =>
        {
            var email = Query(r, "email");
            if (string.IsNullOrWhiteSpace(email)) return Results.BadRequest();
            if (s.FindUser(email) is { } existing) return Results.Ok(existing.Info);
            var user = new UserRecord
            {
                Info = new AppUser
                {
                    Id = Guid.NewGuid().ToString(), UserName = email, Email = email, PhoneNumber = Query(r, "phone"),
                    FirstName = Query(r, "firstname"), LastName = Query(r, "lastname"),
                },
                Confirmed = true,
            };
            s.Users.Add(user);
            return Results.Ok(user.Info);
        }));

        // These stand for sign-in through outside providers (social accounts, Facebook), which are not rebuilt here.
        app.MapPost("api/Accounts/SocialLogin", () => Results.Unauthorized());
        app.MapPost("api/Accounts/FacebookLogin", () => Results.Unauthorized());
    }

    static void MapOrders(WebApplication app, Store s)
    {
        app.MapGet("api/CustomerOrders", (HttpRequest r) => WithUser(s, r, u => Results.Ok(u.Orders.ToList())));
        app.MapGet("api/CustomerOrders/{id:int}", (HttpRequest r, int id) => WithUser(s, r, u =>
            u.Orders.FirstOrDefault(o => o.Id == id) is { } order ? Results.Ok(order) : Results.NotFound()));
        app.MapPost("api/CustomerOrders", (HttpRequest r, CustomerOrder order) => WithUser(s, r, u =>
        {
            if (order == null) return Results.BadRequest();
            var now = DateTime.UtcNow;
            order.Id = s.NextId();
            order.CreatedOn ??= now;
            order.CustomerOrderStatuses = new() { s.NewStatus(OrderStatusType.PENDING, now) };
            u.Orders.Add(order);
            return Results.Ok(order);
        }));

        // Shipping needs no sign-in; a bearer header sent along is ignored.
        app.MapGet("api/Shipments/ShippingService/{weight}/{type}", (string weight, string type) =>
        {
            if (!decimal.TryParse(weight, NumberStyles.Float, CultureInfo.InvariantCulture, out var w) ||
                !Enum.TryParse<ShippingCostType>(type, true, out var t) || !Enum.IsDefined(t)) return Results.BadRequest();
            return s.FindShipping(w, t) is { } service ? Results.Ok(service) : Results.NotFound();
        });
        app.MapPost("api/Shipments/ShippingTotal/{weight}", (string weight, ShippingService posted) =>
        {
            if (posted == null || !decimal.TryParse(weight, NumberStyles.Float, CultureInfo.InvariantCulture, out var w)) return Results.BadRequest();
            var service = s.ShippingServices.FirstOrDefault(x => x.Id == posted.Id);
            if (service == null) return Results.BadRequest();
            // A bare JSON number such as 27.5 (the app reads it with decimal.Parse).
            return Results.Text(Store.ShippingCost(service, w).ToString("0.##", CultureInfo.InvariantCulture), "application/json");
        });

        app.MapGet("api/CustomerAddresses", (HttpRequest r) => WithUser(s, r, u => Results.Ok(u.Addresses.ToList())));
        app.MapPost("api/CustomerAddresses", (HttpRequest r, CustomerAddress a) => WithUser(s, r, u =>
        {
            if (a == null) return Results.BadRequest();
            a.Id = s.NextId();
            if (a.IsDefault) u.Addresses.ForEach(x => x.IsDefault = false);
            u.Addresses.Add(a);
            return Results.Ok(a);
        }));
        app.MapPut("api/CustomerAddresses/{id:int}", (HttpRequest r, int id, CustomerAddress a) => WithUser(s, r, u =>
        {
            var stored = u.Addresses.FirstOrDefault(x => x.Id == id);
            if (stored == null) return Results.NotFound();
            if (a == null) return Results.BadRequest();
            (stored.FirstName, stored.LastName, stored.MobilePhone, stored.AddressLine) = (a.FirstName, a.LastName, a.MobilePhone, a.AddressLine);
            return Results.Ok(stored);
        }));
        app.MapPut("api/CustomerAddresses/SetDefault/{id:int}", (HttpRequest r, int id) => WithUser(s, r, u =>
        {
            var stored = u.Addresses.FirstOrDefault(x => x.Id == id);
            if (stored == null) return Results.NotFound();
            u.Addresses.ForEach(x => x.IsDefault = x == stored);
            return Results.Ok(stored);
        }));
    }

    // The catalogue is only read after loading, so these routes need no lock.
    static void MapProducts(WebApplication app, Store s)
    {
        app.MapGet("api/Banners", () => s.Banners);
        app.MapGet("api/Categories", () => s.Categories.Where(c => c.ParentId == null));
        app.MapGet("api/Categories/{id:int}/SubCategories", (int id) => s.Categories.Where(c => c.ParentId == id));
        app.MapGet("api/Categories/{id:int}/Products", (int id) =>
            s.Products.Where(p => p.CategoryId == id || p.Category?.ParentId == id));
        app.MapGet("api/Products", (HttpRequest r) =>
        {
            var pageNo = int.TryParse(Query(r, "pageNo"), out var n) && n > 0 ? n : 1;
            var pageSize = int.TryParse(Query(r, "pageSize"), out var z) && z > 0 ? z : 10;
            return s.Products.OrderBy(p => p.Id).Skip((int)Math.Min(int.MaxValue, (pageNo - 1L) * pageSize)).Take(pageSize);
        });
        app.MapGet("api/Products/{id:int}", (int id) =>
            s.Products.FirstOrDefault(p => p.Id == id) is { } p ? Results.Ok(p) : Results.NotFound());
        app.MapGet("api/Products/Search", (HttpRequest r) =>
        {
            var query = Query(r, "query").Trim();
            return query.Length == 0 ? Enumerable.Empty<Product>()
                : s.Products.Where(p => p.Name.Contains(query, StringComparison.OrdinalIgnoreCase));
        });
        app.MapGet("api/ProductAttributeValues/{id:int}", (int id) =>
            s.Products.SelectMany(p => p.ProductAttributes).SelectMany(a => a.AttributeValues).FirstOrDefault(v => v.Id == id)
                is { } value ? Results.Ok(value) : Results.NotFound());
    }
}
