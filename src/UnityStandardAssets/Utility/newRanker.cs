/*
 * Ranks seven racers, a player and six computer ships, by how far each has advanced along its
 * waypoint route. Update copies each tracker's progressDistance into a shared seven-slot array.
 * Once StartRanking sets the ranker flag, LateUpdate turns those values into positions from 1 to
 * 7, writes them to the labels and passes the player's position to other components on this
 * GameObject.
 */
using UnityEngine.UI;

namespace UnityStandardAssets.Utility
{
    public class newRanker : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Slot order matters: the player tracker feeds index 0 and each CPU tracker the index of
        /// its number, matching the order of the TextShip labels.
        /// </summary>
        public WaypointProgressTracker m_progressTrackerPlayer;
        public WaypointProgressTracker m_progressTrackerCpu01;
        public WaypointProgressTracker m_progressTrackerCpu02;
        public WaypointProgressTracker m_progressTrackerCpu03;
        public WaypointProgressTracker m_progressTrackerCpu04;
        public WaypointProgressTracker m_progressTrackerCpu05;
        public WaypointProgressTracker m_progressTrackerCpu06;

        private float progressPlayer;
        private float progressCpu01;
        private float progressCpu02;
        private float progressCpu03;
        private float progressCpu04;
        private float progressCpu05;
        private float progressCpu06;

        float[] progress;
        int[] pos;

        public Text TextUI;
        /// <summary>
        /// Needs at least seven labels, since CalculRank2 writes indices 0 to 6 directly.
        /// </summary>
        public Text[] TextShip;

        /// <summary>
        /// Ranking stays off until this is true; until then the labels keep the dashes set in
        /// Start.
        /// </summary>
        public bool ranker;

        private void Start()
        {

            // Allocated here because Update fills it every frame, and Unity runs Start before the
            // first Update.
            progress = new float[7];
            TextUI.text = "-----";
            for (int i = 0; i < TextShip.Length; i++)
            {
                TextShip[i].text = "-----";
            }

            pos = new int[7];
        }


        private void Update()
        {

            progressPlayer = m_progressTrackerPlayer.progressDistance;
            progressCpu01 = m_progressTrackerCpu01.progressDistance;
            progressCpu02 = m_progressTrackerCpu02.progressDistance;
            progressCpu03 = m_progressTrackerCpu03.progressDistance;
            progressCpu04 = m_progressTrackerCpu04.progressDistance;
            progressCpu05 = m_progressTrackerCpu05.progressDistance;
            progressCpu06 = m_progressTrackerCpu06.progressDistance;

            progress[0] = progressPlayer;
            progress[1] = progressCpu01;
            progress[2] = progressCpu02;
            progress[3] = progressCpu03;
            progress[4] = progressCpu04;
            progress[5] = progressCpu05;
            progress[6] = progressCpu06;

        }

        public void StartRanking(bool startRank)
        {
            ranker = startRank;
        }
        /// <summary>
        /// LateUpdate runs after every Update of the frame, so ranks use this frame's freshly
        /// copied progress.
        /// </summary>
        private void LateUpdate()
        {
            if (ranker)
            {
                CalculRank2();
            }
        }


        private void CalculRank2()
        {
            //récupére progress
            float prog0 = progress[0];
            float prog1 = progress[1];
            float prog2 = progress[2];
            float prog3 = progress[3];
            float prog4 = progress[4];
            float prog5 = progress[5];
            float prog6 = progress[6];


            //cloner les progress
            float[] tabProg = new float[progress.Length];
            for(int i = 0; i < progress.Length; i++)
            {
                tabProg[i] = progress[i];
            }


            //calcul du rang de chaque vaisseau
            int pos0 = tabProg.Length;
            int pos1 = tabProg.Length;
            int pos2 = tabProg.Length;
            int pos3 = tabProg.Length;
            int pos4 = tabProg.Length;
            int pos5 = tabProg.Length;
            int pos6 = tabProg.Length;
            for (int j=0;j<tabProg.Length;j++)
            {
                if (tabProg[j] < prog0)
                {
                    pos0--;
                }
                if (tabProg[j] < prog1)
                {
                    pos1--;
                }
                if (tabProg[j] < prog2)
                {
                    pos2--;
                }
                if (tabProg[j] < prog3)
                {
                    pos3--;
                }
                if (tabProg[j] < prog4)
                {
                    pos4--;
                }
                if (tabProg[j] < prog5)
                {
                    pos5--;
                }
                if (tabProg[j] < prog6)
                {
                    pos6--;
                }
            }

            //affiche rang
            TextUI.text = "Pos " + pos0 + "/7";
            TextShip[0].text = "" + pos0;
            TextShip[1].text = "" + pos1;
            TextShip[2].text = "" + pos2;
            TextShip[3].text = "" + pos3;
            TextShip[4].text = "" + pos4;
            TextShip[5].text = "" + pos5;
            TextShip[6].text = "" + pos6;


            // Calls any GetPlayerPlosition method on this GameObject's components with the
            // player's rank; if none exists, nothing fails.
            SendMessage("GetPlayerPlosition", pos0, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
    }

}
