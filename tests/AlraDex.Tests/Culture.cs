using System.Globalization;
using System.Runtime.CompilerServices;

namespace AlraDex.Tests
{
    // The code compares dates with en-US text as Windows writes it ("1/1/1900 12:00:00 AM"); the
    // ICU data here puts a narrow no-break space before AM, so the runs use en-US with a plain space.
    static class Culture
    {
        [ModuleInitializer]
        internal static void UseEnUs()
        {
            var c = (CultureInfo)CultureInfo.GetCultureInfo("en-US").Clone();
            c.DateTimeFormat.LongTimePattern = "h:mm:ss tt";
            c.DateTimeFormat.ShortTimePattern = "h:mm tt";
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = c;
        }
    }
}
