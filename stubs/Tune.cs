// Stand-in for the Tune SDK (TuneSDK.Tune): keeps the ids that Init is given and counts the measured
// sessions instead of reporting them.
using System;

namespace TuneSDK
{
    public static class Tune
    {
        public static string advertiserId, conversionKey;
        public static int sessions;

        public static void Init(string advertiserId, string conversionKey)
        {
            Tune.advertiserId = advertiserId;
            Tune.conversionKey = conversionKey;
        }

        public static void MeasureSession()
        {
            sessions++;
            Console.WriteLine("tune: session " + sessions);
        }
    }
}
