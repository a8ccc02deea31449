// Stand-in for the GeoCoordinatePortable package, which is not served here:
// a latitude/longitude pair and the great-circle distance between two of them in metres.
using System;

namespace GeoCoordinatePortable
{
    public class GeoCoordinate
    {
        private const double earthRadiusInMeters = 6376500.0;

        public GeoCoordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }

        public double GetDistanceTo(GeoCoordinate other)
        {
            double ToRadians(double degrees) => degrees * Math.PI / 180.0;
            var deltaLatitude = ToRadians(other.Latitude - Latitude);
            var deltaLongitude = ToRadians(other.Longitude - Longitude);
            var a = Math.Pow(Math.Sin(deltaLatitude / 2), 2)
                + Math.Cos(ToRadians(Latitude)) * Math.Cos(ToRadians(other.Latitude)) * Math.Pow(Math.Sin(deltaLongitude / 2), 2);
            return earthRadiusInMeters * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }
    }
}
