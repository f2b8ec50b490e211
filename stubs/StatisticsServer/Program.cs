// Stand-in for the statistics server: prints each request's path and body; saveComplaints answers
// code "200" when order and contact are given, else "400"; every other call gets "200".
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;

var listener = new HttpListener();
listener.Prefixes.Add(args.Length > 0 ? args[0] : "http://127.0.0.1:5080/");
listener.Start();
Console.WriteLine("Listening on " + string.Join(" ", listener.Prefixes));
while (true)
{
    var context = listener.GetContext();
    string path = context.Request.Url.AbsolutePath;
    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
    Console.WriteLine(path + " " + body);
    bool ok = !path.EndsWith("/saveComplaints") || (Given(body, "order") && Given(body, "contact"));
    byte[] reply = Encoding.UTF8.GetBytes(ok ? "{\"code\":\"200\"}" : "{\"code\":\"400\"}");
    context.Response.ContentType = "application/json";
    context.Response.OutputStream.Write(reply);
    context.Response.Close();
}

static bool Given(string body, string key)
{
    try
    {
        using var json = JsonDocument.Parse(body);
        return json.RootElement.TryGetProperty(key, out var value) && !string.IsNullOrWhiteSpace(value.ToString());
    }
    catch (Exception)
    {
        return false;
    }
}
