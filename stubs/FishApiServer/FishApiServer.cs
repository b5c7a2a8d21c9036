// Stand-in for the app's servers (species recognizer and texts, shop, payments, subscriptions) on
// this machine, serving a JSON data file named at start: --data PATH (and --urls ADDRESS).
// The recognizer is plain: it finds the species whose English name occurs in the photo's file
// name. Payments are a billing stand-in: every address is unpaid.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace FishApiServer
{
    public class Species
    {
        public Dictionary<string, string> Name { get; set; }
        public Dictionary<string, string> Meals { get; set; }
        public string Image { get; set; }
    }

    public class Shop
    {
        public Dictionary<string, string> Title { get; set; }
        public Dictionary<string, string> Description { get; set; }
        public string URL { get; set; }
        public string Image { get; set; }
    }

    public class Data
    {
        public List<Species> Species { get; set; }
        public List<Shop> Shops { get; set; }
    }

    // Payments recorded per e-mail. Nothing served records one: only a test's own call does.
    public static class Payments
    {
        static readonly ConcurrentDictionary<string, (int Subscriptions, int OneTimePayments)> paid = new();

        public static void Record(string email, bool lifetime) => paid.AddOrUpdate(email,
            lifetime ? (0, 1) : (1, 0),
            (_, count) => lifetime ? (count.Subscriptions, count.OneTimePayments + 1) : (count.Subscriptions + 1, count.OneTimePayments));

        public static (int Subscriptions, int OneTimePayments) Of(string email) => paid.TryGetValue(email, out var count) ? count : (0, 0);
    }

    public static class Server
    {
        static readonly string[] languages = { "English", "Latvian", "Spanish", "Russian" };

        public static void Main(string[] args) => Create(args).Run();

        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.PropertyNamingPolicy = null);
            string dataPath = Path.GetFullPath(builder.Configuration["data"]);
            Data data = JsonSerializer.Deserialize<Data>(File.ReadAllText(dataPath));
            IResult Image(string file) => file == null ? Results.NotFound()
                : Results.File(Path.Combine(Path.GetDirectoryName(dataPath), file), file.EndsWith(".png") ? "image/png" : "image/jpeg");

            var app = builder.Build();

            app.MapPost("/Fish/FindFishSpeciesName", (string language, HttpRequest request) =>
            {
                if (!languages.Contains(language))
                    return Results.BadRequest();
                string photo = request.Form.Files["file"].FileName.Split('/', '\\').Last();
                return Results.Json(data.Species.Select(species => species.Name["English"])
                    .Where(name => photo.Contains(name, StringComparison.OrdinalIgnoreCase)));
            });

            app.MapGet("/Fish/FindFishSpeciesDataByName", (string speciesName, string language) =>
            {
                Species species = data.Species.FirstOrDefault(s => s.Name["English"] == speciesName);
                if (species == null || !species.Name.TryGetValue(language, out string name) || !species.Meals.TryGetValue(language, out string meals))
                    return Results.NotFound();
                return Results.Json(new[] { name, meals });
            });

            app.MapGet("/Fish/FindFishImageBySpeciesName", (string speciesName) =>
                Image(data.Species.FirstOrDefault(s => s.Name["English"] == speciesName)?.Image));

            app.MapGet("/Shop/GetFishShopItems", (string language) =>
                Results.Json(data.Shops.Select(shop => new { Title = shop.Title.GetValueOrDefault(language), Description = shop.Description.GetValueOrDefault(language), shop.URL })));

            app.MapGet("/Shop/GetFishShopPhoto", (string shopName) =>
                Image(data.Shops.FirstOrDefault(shop => shop.Title.ContainsValue(shopName))?.Image));

            app.MapGet("/StripePayment/GetStripePaymentLink", (HttpRequest request) => $"{request.Scheme}://{request.Host}/checkout/monthly");

            app.MapGet("/StripePayment/GetStripeLifeTimePaymentLink", (HttpRequest request) => $"{request.Scheme}://{request.Host}/checkout/lifetime");

            app.MapGet("/StripePayment/GetSubscriptionStatusByEmail", (string email) =>
            {
                var count = Payments.Of(email);
                return Results.Json(new { subscriptionCount = count.Subscriptions, oneTimePaymentCount = count.OneTimePayments });
            });

            return app;
        }
    }
}
