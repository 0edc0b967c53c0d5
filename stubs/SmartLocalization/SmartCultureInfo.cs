// Stand-in for SmartLocalization.SmartCultureInfo: the loaded language's name.
namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public string englishName;

        public SmartCultureInfo(string englishName)
        {
            this.englishName = englishName;
        }
    }
}
