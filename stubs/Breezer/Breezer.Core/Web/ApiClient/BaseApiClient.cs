// Stand-in for the Breezer framework (not served): the base of every API client; the one place of the API convention.
using System.Globalization;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using Breezer.Web.Shared.Models.Documents;

namespace Breezer.Web.ApiClient;

/// <summary>
/// Requests go to <c>{BaseAddress}api/{class name less "ApiClient"}/{route}?{query}</c>. Query values:
/// nulls skipped; strings as is; bools true/false; numbers invariant; Guid "D"; DateTime "O"; enums by
/// name; anything else as one compact JSON value; every value URL-escaped once. Bodies and results
/// are JSON (web defaults), except <see cref="DocumentDataModel"/>, which travels as a raw stream.
/// 204 or an empty body gives default; a failure status throws with the response text as message.
/// </summary>
public abstract class BaseApiClient
{
    private static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web);

    private readonly HttpClient _httpClient;

    protected BaseApiClient(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    /// <summary>The path every route of this client is appended to.</summary>
    protected virtual string BaseRoute
    {
        get
        {
            var name = GetType().Name;
            return "api/" + (name.EndsWith("ApiClient", StringComparison.Ordinal) ? name[..^"ApiClient".Length] : name);
        }
    }

    protected Task<TResult> BaseGet<TResult>(string route, params KeyValuePair<string, object>[] parameters) =>
        Send<TResult>(HttpMethod.Get, route, null, parameters);

    protected Task BasePost(string route, params KeyValuePair<string, object>[] parameters) =>
        Send<object>(HttpMethod.Post, route, null, parameters, readResult: false);

    protected Task BasePost<TBody>(string route, TBody body, params KeyValuePair<string, object>[] parameters) =>
        Send<object>(HttpMethod.Post, route, CreateContent(body), parameters, readResult: false);

    protected Task<TResult> BasePost<TBody, TResult>(string route, TBody body, params KeyValuePair<string, object>[] parameters) =>
        Send<TResult>(HttpMethod.Post, route, CreateContent(body), parameters);

    protected Task<TResult> BasePut<TBody, TResult>(string route, TBody body, params KeyValuePair<string, object>[] parameters) =>
        Send<TResult>(HttpMethod.Put, route, CreateContent(body), parameters);

    protected Task BaseDelete(string route, params KeyValuePair<string, object>[] parameters) =>
        Send<object>(HttpMethod.Delete, route, null, parameters, readResult: false);

    protected KeyValuePair<string, object> ParameterValue(string name, object value) => new(name, value);

    /// <summary>The method's own parameters followed by the caller's; either may be null.</summary>
    protected KeyValuePair<string, object>[] CombineParameters(KeyValuePair<string, object>[] additionalParameters, params KeyValuePair<string, object>[] parameters) =>
        [.. parameters ?? [], .. additionalParameters ?? []];

    /// <summary>The address the matching call requests: absolute when the HttpClient has a BaseAddress.</summary>
    protected string CreateUri(string route, params KeyValuePair<string, object>[] parameters)
    {
        var path = string.IsNullOrEmpty(route) ? BaseRoute : BaseRoute + "/" + route.TrimStart('/');
        var query = string.Join("&", (parameters ?? []).Where(p => p.Value is not null)
            .Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(FormatQueryValue(p.Value))));
        if (query.Length > 0)
        {
            path += "?" + query;
        }

        return _httpClient.BaseAddress is { } baseAddress ? new Uri(baseAddress, path).AbsoluteUri : path;
    }

    private static string FormatQueryValue(object value) => value switch
    {
        string text => text,
        bool flag => flag ? "true" : "false",
        Guid guid => guid.ToString("D"),
        DateTime time => time.ToString("O", CultureInfo.InvariantCulture),
        Enum member => member.ToString(),
        _ when value is decimal || value.GetType().IsPrimitive => Convert.ToString(value, CultureInfo.InvariantCulture),
        _ => JsonSerializer.Serialize(value, value.GetType(), JsonOptions),
    };

    private static HttpContent CreateContent<TBody>(TBody body)
    {
        if (body is not DocumentDataModel document)
        {
            return JsonContent.Create(body, options: JsonOptions);
        }

        var content = new StreamContent(document.ContentStream ?? Stream.Null);
        content.Headers.ContentType = MediaTypeHeaderValue.Parse(string.IsNullOrEmpty(document.MimeType) ? "application/octet-stream" : document.MimeType);
        if (!string.IsNullOrEmpty(document.FileName))
        {
            content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment") { FileName = document.FileName, FileNameStar = document.FileName };
        }

        return content;
    }

    private async Task<TResult> Send<TResult>(HttpMethod method, string route, HttpContent content, KeyValuePair<string, object>[] parameters, bool readResult = true)
    {
        var isDocument = typeof(TResult) == typeof(DocumentDataModel);
        var request = new HttpRequestMessage(method, CreateUri(route, parameters)) { Content = content };
        var response = await _httpClient.SendAsync(request, isDocument ? HttpCompletionOption.ResponseHeadersRead : HttpCompletionOption.ResponseContentRead);
        var keepOpen = false;
        try
        {
            if (!response.IsSuccessStatusCode)
            {
                var reason = await response.Content.ReadAsStringAsync();
                throw new HttpRequestException(string.IsNullOrWhiteSpace(reason) ? $"{(int)response.StatusCode} {response.ReasonPhrase}" : reason, null, response.StatusCode);
            }

            if (!readResult || response.StatusCode == HttpStatusCode.NoContent)
            {
                return default;
            }

            var headers = response.Content.Headers;
            if (isDocument)
            {
                keepOpen = true; // the stream belongs to the caller now
                var disposition = headers.ContentDisposition;
                return (TResult)(object)new DocumentDataModel
                {
                    ContentStream = await response.Content.ReadAsStreamAsync(),
                    FileName = disposition?.FileNameStar ?? disposition?.FileName?.Trim('"'),
                    MimeType = headers.ContentType?.MediaType,
                };
            }

            var text = await response.Content.ReadAsStringAsync();
            if (string.IsNullOrWhiteSpace(text))
            {
                return default;
            }

            if (typeof(TResult) == typeof(string) && headers.ContentType?.MediaType?.Contains("json", StringComparison.OrdinalIgnoreCase) != true)
            {
                return (TResult)(object)text;
            }

            return JsonSerializer.Deserialize<TResult>(text, JsonOptions);
        }
        finally
        {
            if (!keepOpen)
            {
                response.Dispose();
            }
        }
    }
}
