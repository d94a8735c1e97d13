/*
 * Get stores the URL and the HTML. Post rebuilds the form from that HTML and posts it back to the
 * same URL. The scraping helpers read the latest HTML with regular expressions. New, Search and
 * Open chain these steps, so each call works on the page the previous one left in Html.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace jalneLor.Tests;

/// <summary>
/// Gets a page and posts it back with its hidden fields and text boxes, keeping the session cookie.
/// </summary>
class Browser
{
    static readonly Uri Site = new(Environment.GetEnvironmentVariable("SITE_URL")
        ?? "http://127.0.0.1:18080/FrmjalneLor_cysalinPayeeGroupName/Default.aspx");
    readonly HttpClient client = new();
    Uri url;
    public string Html { get; private set; }

    public async Task<string> Get(string page)
    {
        url = new Uri(Site, page);
        return Html = await client.GetStringAsync(url);
    }

    public async Task<string> Post(string button, params (string Name, string Value)[] fields)
    {
        // Only inputs of type hidden or text are collected, each under its name with its decoded
        // value, or "" when it has none. Two inputs with one name make ToDictionary throw.
        var form = Regex.Matches(Html, "<input [^>]*>").Select(m => m.Value)
            .Where(tag => Attribute(tag, "type") is "hidden" or "text")
            .ToDictionary(tag => Attribute(tag, "name"), tag => Attribute(tag, "value") ?? "");
        foreach (var field in fields)
            form[field.Name] = field.Value;
        // Posting the button's name marks it as the submit button that was clicked.
        form[button] = button;
        var response = await client.PostAsync(url, new FormUrlEncodedContent(form));
        Html = await response.Content.ReadAsStringAsync();
        // Html is stored before the status check, so a failed response's body can still be read
        // after the exception.
        response.EnsureSuccessStatusCode();
        return Html;
    }

    public string Value(string name) =>
        Regex.Matches(Html, "<input [^>]*>").Select(m => m.Value).Where(tag => Attribute(tag, "name") == name)
            .Select(tag => Attribute(tag, "value") ?? "").Single();

    /// <summary>
    /// Reads a numeric attribute of the divPagination element, giving "" when the attribute is
    /// absent.
    /// </summary>
    public string Pager(string attribute) => Regex.Match(Html, "id=\"divPagination\"[^>]*\\b" + attribute + "=\"(\\d+)\"").Groups[1].Value;

    /// <summary>The list's rows: tooltip, the select link's text, number and name.</summary>
    public List<(string Title, string Select, string No, string Name)> Rows() =>
        Regex.Matches(Html, "<tr title=\"(\\d+)\">[\\s\\S]*?hlkSelect[^>]*>([^<]*)</a>[\\s\\S]*?</td><td>([^<]*)</td><td>([^<]*)</td>")
            .Select(m => (m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value, WebUtility.HtmlDecode(m.Groups[4].Value))).ToList();

    public async Task New(string name)
    {
        await Get("Modify.aspx?formStatus=New");
        await Post("btnSave", ("FormView1$cysalinPayeeGroupName", name));
        Assert.Contains("資料更新成功", Html);
    }

    public async Task<List<(string Title, string Select, string No, string Name)>> Search(string name)
    {
        await Get("Default.aspx");
        await Post("btnSearch", ("qrytsbPayeeGroupName", name));
        return Rows();
    }

    /// <summary>
    /// The number goes into Keys as URL-escaped JSON, the form the list page writes. For example,
    /// number 12 gives Keys=%7B%22cysalinPayeeGroupNo%22%3A%2212%22%7D.
    /// </summary>
    public Task<string> Open(string status, string no) =>
        Get("Modify.aspx?formStatus=" + status + "&Keys=" + Uri.EscapeDataString("{\"cysalinPayeeGroupNo\":\"" + no + "\"}"));

    static string Attribute(string tag, string name)
    {
        var match = Regex.Match(tag, "\\b" + name + "=\"([^\"]*)\"");
        return match.Success ? WebUtility.HtmlDecode(match.Groups[1].Value) : null;
    }
}
