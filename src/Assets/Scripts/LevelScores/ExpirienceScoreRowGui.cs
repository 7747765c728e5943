/*
 * Displays one ranking record in a row: rank, nick, level from experience and a progress bar
 * toward the next level. The player's own row takes its name from local prefs, copies the top
 * bar's arrow and uses the current-record color. Other rows hide the arrow and use the normal
 * color. The bar's width, position and red-to-green tint all grow with the progress value.
 */
using Assets.Scripts.Player;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.LevelScores
{
    public class ExpirienceScoreRowGui : MonoBehaviour
    {
        public Image NextLevelProgressBar;
        public Text Ranking;
        public Text Name;
        public Text Level;
        public Text LabelLvl;
        public Color StartColor;
        public Color CurrentRecordColor;
        public Color NormalRecordColor;
        public GameObject RankingArrow;
        public TopBarInfo TopBarInfo;

        public void SetScoreRow(PlayerRankingRow scoreRecord)
        {
            this.Ranking.text = scoreRecord.Ranking.ToString();
            this.Name.text = scoreRecord.Nick;
            this.Level.text = LevelFunction.GetLevelFromExp(scoreRecord.ExpiriencePoints).ToString();

            // A row counts as the current player's when its rank equals the stored rank. Nick and
            // id are not compared.
            if(IsCurrentUserRankingRow(scoreRecord))
            {
                DisplayArrow();
                // Replaces the record's nick with the locally stored one.
                Name.text = PlayerSkillsPrefs.Nick;
                SetColor(CurrentRecordColor);
            }
            else
            {
                if (RankingArrow != null)
                    RankingArrow.SetActive(false);
                SetColor(NormalRecordColor);
            }

            int nextLevelProgress = LevelFunction.GetNextLevelProgressFromExp(scoreRecord.ExpiriencePoints);
            UpdateNextLevelProgressBar(NextLevelProgressBar, nextLevelProgress);
        }

        private void DisplayArrow()
        {
            if (RankingArrow != null)
            {
                RankingArrow.SetActive(true);
                // The row arrow copies both the visibility and the sprite of the top bar's ranking
                // arrow.
                RankingArrow.SetActive(TopBarInfo.RankingArrow.IsActive());
                RankingArrow.GetComponent<Image>().sprite = TopBarInfo.RankingArrow.sprite;
            }
        }

        private static bool IsCurrentUserRankingRow(PlayerRankingRow scoreRecord)
        {
            return scoreRecord.Ranking == PlayerSkillsPrefs.Rank;
        }

        public void SetColor(Color color)
        {
            Ranking.color = color;
            Name.color = color;
            Level.color = color;
            LabelLvl.color = color;
        }

        public void DisableRow()
        {
            gameObject.SetActive(false);
        }

        public void EnableRow()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Width is value × 19.5 and x position is value × 0.84, so a value of 100 gives a width of
        /// 1950 and an x of 84.
        /// </summary>
        private void UpdateNextLevelProgressBar(Image imageBar, int value)
        {
            imageBar.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, value * 19.5f);
            imageBar.rectTransform.anchoredPosition = new Vector2(value * 0.84f, imageBar.rectTransform.anchoredPosition.y);
            // The three-argument Color constructor sets alpha to 1, so the alpha of StartColor is
            // ignored.
            var color = new Color(this.StartColor.r, this.StartColor.g, this.StartColor.b);
            var colorGap = (float)value / 130;

            // Green rises until it reaches the red level, then red falls by the remainder. For
            // example, with StartColor red 1 and green 0.5, a value of 100 gives a gap of 0.769.
            // That gives green 1 and red 1 − (0.769 − 0.5) = 0.731.
            if (this.StartColor.g + colorGap < this.StartColor.r)
            {
                color.g = this.StartColor.g + colorGap;
            }
            else
            {
                color.g = this.StartColor.r;
                color.r = this.StartColor.r - (colorGap - (this.StartColor.r - this.StartColor.g));
            }
            imageBar.color = color;
        }

    }
}
