using System;

namespace FishSpecies.Config
{
    /// <summary>
    /// Base addresses of the app's servers. The environment variable FISHSPECIES_SERVER, when set,
    /// points all of them at that one address.
    /// </summary>
    public static class Servers
    {
        static readonly string server = Environment.GetEnvironmentVariable("FISHSPECIES_SERVER")?.TrimEnd('/');

        public static readonly string FishApi = server ?? "https://fishapi.example";
        public static readonly string FishShop = server ?? "https://fishshop.example";
        public static readonly string Payments = server ?? "https://payments.example";
        public static readonly string Subscriptions = server ?? "https://subscriptions.example";
    }
}
