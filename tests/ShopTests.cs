using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Tests
{
    public class ShopTests
    {
        readonly ITestOutputHelper o;
        public ShopTests(ITestOutputHelper o) { this.o = o; }
        [Fact]
        public void Scratch()
        {
            using (var world = new World())
            {
                world.ToLocation();
                world.Do("tap Controllers LevelController.GoToNextLocation", "wait 12", "tap DonatPopup DonatPopup.Show DONAT", "wait 1");
                try { Example.Player.Find("Element_crystals_small").GetComponent<DonatWindowElement>().Buy(); } catch (System.Exception e) { o.WriteLine(e.ToString()); }
                o.WriteLine(world.Log);
            }
        }
    }
}
