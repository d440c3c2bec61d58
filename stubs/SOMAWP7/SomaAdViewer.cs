// Stand-in for the SOMAWP7 ad SDK's viewer: keeps its account ids and whether it is started; it
// fetches and shows no ads.
using System.Windows.Controls;

namespace SOMAWP7
{
    public class SomaAdViewer : UserControl
    {
        public int Pub { get; set; }
        public int Adspace { get; set; }
        public bool AdsStarted { get; private set; }

        public void StartAds()
        {
            AdsStarted = true;
        }

        public void StopAds()
        {
            AdsStarted = false;
        }
    }
}
