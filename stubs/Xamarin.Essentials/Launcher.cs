// Stand-in for Xamarin.Essentials' Launcher: the phone's browser, which prints the address that it
// opens. The package's netstandard build is a reference assembly whose Launcher throws.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            Console.WriteLine("Browser opens " + uri);
            return Task.CompletedTask;
        }
    }
}
