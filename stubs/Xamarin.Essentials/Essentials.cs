// Stand-in for the phone's side of Xamarin.Essentials: src/ is built against the package, and
// example/ and tests/ run it on this assembly of the same name. The phone is an Android one.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Browser
    {
        public static Task OpenAsync(string uri)
        {
            Console.WriteLine("browser: " + uri);
            return Task.CompletedTask;
        }
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;
    }

    public readonly struct DevicePlatform
    {
        private readonly string nome;

        private DevicePlatform(string nome)
        {
            this.nome = nome;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public override bool Equals(object obj) => obj is DevicePlatform other && nome == other.nome;

        public override int GetHashCode() => nome?.GetHashCode() ?? 0;

        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);

        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }
}
