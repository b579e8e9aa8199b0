// Stand-in for the CS2N network's server, not the network itself: it answers the menu's requests
// from the users and published versions in cs2n.xml beside it.
//   dotnet run --project stubs/CS2N -- --urls http://127.0.0.1:5080
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

var data = XElement.Load(Path.Combine(AppContext.BaseDirectory, "cs2n.xml"));
XElement Find(string kind, string key, string value) => data.Elements(kind).FirstOrDefault(e => (string)e.Attribute(key) == value);

var app = WebApplication.Create(args);

// Answers with a LoginResult name.
app.MapPost("/login", async (HttpRequest request) => {
  var form = await request.ReadFormAsync();
  var user = Find("user", "name", form["user"]);
  return user == null ? "ERROR_SEARCH" : (string)user.Attribute("password") == form["password"] ? "SUCCESS" : "ERROR_NO_ACCESS";
});

// The slugs of the user's passed achievements, a line each.
app.MapGet("/users/{name}/achievements", (string name) =>
  Find("user", "name", name) is XElement user ? Results.Text(string.Join("\n", ((string)user.Attribute("passed")).Split(' '))) : Results.NotFound());

app.MapGet("/versions", () => string.Join("\n", data.Elements("version").Select(v => (string)v.Attribute("number"))));

// The download address of a version.
app.MapGet("/versions/{number}", (string number) =>
  Find("version", "number", number) is XElement version ? Results.Text((string)version.Attribute("download")) : Results.NotFound());

app.Run();
