// Stand-in for the DataViewer web API server (not part of this repository's product): the HTTP side of the API convention (caller, query values, bodies, results, refusals).
using System.Globalization;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text.Json;
using Breezer.Networking.HttpClients;

namespace DataViewerApi;

/// <summary>A refusal: the status and the plain-text message the client shows.</summary>
public sealed class ApiException(int status, string message) : Exception(message)
{
    public int Status { get; } = status;
}

/// <summary>A file result: sent as a raw stream with its type and name (Content-Disposition).</summary>
public sealed record ApiFile(byte[] Content, string MimeType, string FileName);

/// <summary>One request: the store, the caller, and its query values and body read by the convention.</summary>
public sealed class Ctx
{
    internal Ctx(Store store, Caller me, HttpContext http, byte[]? body)
    {
        S = store;
        Me = me;
        Http = http;
        BodyBytes = body;
    }

    public Store S { get; }

    public Caller Me { get; }

    public HttpContext Http { get; }

    public byte[]? BodyBytes { get; }

    public DateTime Now => S.Clock();

    /// <summary>
    /// A query value: strings as sent, Guid, DateTime (round-trip, read as UTC), bool, numbers
    /// (invariant), enums by name; any other type is one JSON value. Missing = default.
    /// </summary>
    public T Q<T>(string name)
    {
        string? raw = Http.Request.Query[name];
        if (string.IsNullOrEmpty(raw))
            return default!;
        try
        {
            return (T)Parse(raw, typeof(T));
        }
        catch (Exception e) when (e is FormatException or JsonException or ArgumentException or OverflowException or InvalidCastException)
        {
            throw new ApiException(400, $"The value of '{name}' could not be read.");
        }
    }

    /// <summary>The JSON body (web defaults); a missing or unreadable body is refused.</summary>
    public T Body<T>()
    {
        try
        {
            if (BodyBytes is { Length: > 0 } && JsonSerializer.Deserialize<T>(BodyBytes, Api.Json) is { } body)
                return body;
        }
        catch (JsonException e)
        {
            throw new ApiException(400, "The request body could not be read: " + e.Message);
        }
        throw new ApiException(400, "The request needs a body.");
    }

    private static object Parse(string raw, Type type)
    {
        type = Nullable.GetUnderlyingType(type) ?? type;
        if (type == typeof(string)) return raw;
        if (type == typeof(Guid)) return Guid.Parse(raw);
        if (type == typeof(DateTime)) return Api.Utc(DateTime.Parse(raw, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind));
        if (type == typeof(bool)) return bool.Parse(raw);
        if (type.IsEnum) return Enum.Parse(type, raw, true);
        if (type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(raw, type, CultureInfo.InvariantCulture);
        return JsonSerializer.Deserialize(raw, type, Api.Json) ?? throw new FormatException();
    }
}

/// <summary>
/// Maps handlers to <c>api/{Client}/{route}</c>. Each request names its user in
/// <see cref="ApiHttpClient.UserHeader"/> (or, where allowed, an <c>access-ticket</c> query value);
/// the handler runs under the store's lock; null gives 204, <see cref="ApiFile"/> a stream, anything
/// else JSON; an <see cref="ApiException"/> its status and message; any other failure 500, logged.
/// </summary>
public static class Api
{
    public static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

    public static TimeSpan TicketLifetime { get; } = TimeSpan.FromMinutes(5);

    public static DateTime Utc(DateTime value) =>
        value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc);

    public static DateTime? Utc(DateTime? value) => value is { } v ? Utc(v) : null;

    public static void Get(this RouteGroupBuilder g, string route, Func<Ctx, object?> handler, bool allowTicket = false) =>
        Map(g, "GET", route, c => Task.FromResult(Locked(c, handler)), allowTicket);

    public static void Post(this RouteGroupBuilder g, string route, Func<Ctx, object?> handler) =>
        Map(g, "POST", route, c => Task.FromResult(Locked(c, handler)));

    public static void Put(this RouteGroupBuilder g, string route, Func<Ctx, object?> handler) =>
        Map(g, "PUT", route, c => Task.FromResult(Locked(c, handler)));

    public static void Delete(this RouteGroupBuilder g, string route, Func<Ctx, object?> handler) =>
        Map(g, "DELETE", route, c => Task.FromResult(Locked(c, handler)));

    /// <summary>A handler that reads the raw body itself and takes the store's lock only where it needs it.</summary>
    public static void PostStream(this RouteGroupBuilder g, string route, Func<Ctx, Task<object?>> handler) =>
        Map(g, "POST", route, handler, readBody: false);

    public static object? Locked(Ctx c, Func<Ctx, object?> handler)
    {
        lock (c.S.Gate)
            return handler(c);
    }

    public static string NewTicket(Store s, Caller me)
    {
        var ticket = Convert.ToHexString(RandomNumberGenerator.GetBytes(24));
        var now = s.Clock();
        foreach (var old in s.Tickets.Where(t => t.Value.Expires <= now).Select(t => t.Key).ToList())
            s.Tickets.Remove(old);
        s.Tickets[ticket] = (me.User.Id, now + TicketLifetime);
        return ticket;
    }

    private static void Map(RouteGroupBuilder g, string verb, string route, Func<Ctx, Task<object?>> handler, bool allowTicket = false, bool readBody = true)
    {
        g.MapMethods(route, [verb], async http =>
        {
            var store = http.RequestServices.GetRequiredService<Store>();
            try
            {
                byte[]? body = null;
                if (readBody && verb is "POST" or "PUT")
                {
                    using var buffer = new MemoryStream();
                    await http.Request.Body.CopyToAsync(buffer);
                    body = buffer.ToArray();
                }

                Caller me;
                lock (store.Gate)
                    me = Identify(http, store, allowTicket);
                var result = await handler(new Ctx(store, me, http, body));
                await Write(http, result);
            }
            catch (ApiException e)
            {
                await Fail(http, e.Status, e.Message);
            }
            catch (Exception e) when (!http.Response.HasStarted)
            {
                lock (store.Gate)
                    store.Log($"{verb} {http.Request.Path}", e.Message, e.ToString());
                await Fail(http, 500, e.Message);
            }
        });
    }

    private static Caller Identify(HttpContext http, Store store, bool allowTicket)
    {
        string? email = http.Request.Headers[ApiHttpClient.UserHeader];
        var user = store.FindUser(email);
        string? ticket = http.Request.Query["access-ticket"];
        if (user is null && allowTicket && !string.IsNullOrEmpty(ticket)
            && store.Tickets.TryGetValue(ticket, out var entry) && entry.Expires > store.Clock())
            user = store.Users.Find(entry.UserId);
        if (user is null)
            throw new ApiException(401, string.IsNullOrWhiteSpace(email)
                ? $"Not signed in: the request carries no {ApiHttpClient.UserHeader} header{(allowTicket ? " or valid access ticket" : "")}."
                : $"Unknown user '{email}'.");
        user.Active = true;
        return new Caller(user);
    }

    private static async Task Write(HttpContext http, object? result)
    {
        var response = http.Response;
        switch (result)
        {
            case null:
                response.StatusCode = 204;
                return;
            case ApiFile file:
                response.ContentType = file.MimeType;
                response.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment") { FileName = "\"" + file.FileName + "\"", FileNameStar = file.FileName }.ToString();
                response.ContentLength = file.Content.Length;
                await response.Body.WriteAsync(file.Content);
                return;
            default:
                response.ContentType = "application/json; charset=utf-8";
                await JsonSerializer.SerializeAsync(response.Body, result, result.GetType(), Json);
                return;
        }
    }

    private static async Task Fail(HttpContext http, int status, string message)
    {
        http.Response.StatusCode = status;
        http.Response.ContentType = "text/plain; charset=utf-8";
        await http.Response.WriteAsync(message);
    }
}
