// Stand-in for SmartLocalization.SmartCultureInfo: the loaded language's name and direction.
namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public string englishName;
        public bool isRightToLeft;

        public SmartCultureInfo(string englishName, bool isRightToLeft)
        {
            this.englishName = englishName;
            this.isRightToLeft = isRightToLeft;
        }
    }
}
