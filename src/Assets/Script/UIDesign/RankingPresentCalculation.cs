/*
 * Maps the player's rank and the total user count to a daily crystal reward and a colour-tagged
 * tier message. Tiers are checked from best to worst, and the method returns at the first match.
 */
using UnityEngine;

    public class RankingPresentCalculation
    {
        public void Calculation(out int present, out string msg)
        {
            present = 0;
            msg = string.Empty;
        int playerRank = SaveLoad.MySystemData.getRanking();    // 自分の順位
        long userNum = SaveLoad.MySystemData.GetMaxUser();        // 総ユーザー数
        // Rank 1 gets 30 crystals whatever the user count.
        if (playerRank == 1)
        {
            msg = "[ff1111]1位30個";
            present = 30;
                return;
        }

        // Thresholds use long integer arithmetic, which truncates. With 50 users, 50 / 100 is 0,
        // so this tier cannot be reached; rank 2 falls through to the 5% check (50 * 5 / 100 = 2).
        if (playerRank <= userNum / 100)
        {
            msg = "[ff1111]上位1%26個";
            present = 26;
                return;
        }

        // Multiplying before dividing keeps precision. For 250 users the 5% cutoff is 250 * 5 /
        // 100 = 12, so rank 3 gets 24 crystals.
        if (playerRank <= userNum * 5 / 100)
        {
            msg = "[ff1111]上位5%24個";
            present = 24;
                return;
        }

        if (playerRank <= userNum *10 / 100)
        {
            msg = "[ff1111]上位10%22個";
            present =22;
                return;
        }

        if (playerRank <= userNum *20 / 100)
        {
            msg = "[1111ff]上位20%20個";
            present = 20;
                return;
        }

        if (playerRank <= userNum *30/ 100)
        {
            msg = "[1111ff]上位30%18個";
            present = 18;
                return;
        }

        if (playerRank <= userNum *50/ 100)
        {
            msg = "[1111ff]上位50%16個";
            present = 16;
                return;
        }

        if (playerRank <= userNum *60 / 100)
        {
            msg = "[11ffff]上位60%14個";

            present = 14;
                return;
        }

        if (playerRank <= userNum *80 / 100)
        {
            msg = "[11ffff]上位80%12個";
            present = 12;
                return;
        }

            // Any rank beyond the 80% cutoff gets the minimum of 10.
            msg = "[11ffff]それ以下10個";
            present = 10;
        }
    }
