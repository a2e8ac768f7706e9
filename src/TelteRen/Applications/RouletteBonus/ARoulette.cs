/*
 * Holds weighted bonuses and picks one. chanceCalc scales the weights to a 0 to 100 range and
 * walks their running total against one random roll. getRandom picks uniformly and ignores the
 * weights.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using System.Collections.Generic;

using tweener;
using Obbelia;
using Obbelia.Helper;
using Obbelia.GUI;
using Obbelia.GraphicsElement;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

using TelteRen.Level;
using TelteRen.UI;
using TelteRen.Applications.Store;

namespace TelteRen.Applications.RouletteBonus
{
    public class ARoulette
    {
        #region private
        private readonly List<ABonus> mBonus = new List<ABonus>();
        #endregion
        #region public
        public ARoulette()
        {
            
        }
        public void append(ABonus bonus)
        {
            mBonus.Add(bonus);
        }
        public ABonus chanceCalc()
        {
            sort();

            float sum = 0;
            foreach(ABonus b in mBonus) sum += b.chance;
            
            // Weights need not sum to 100: chances 20, 20, 60 and 100 sum to 200, giving factor
            // 0.5 and bands ending at 10, 20, 50 and 100, so a roll of 35 lands on the entry with
            // chance 60.
            float factorProcent = 100 / sum;
            float roll = (float)(ASingleton<AHelper>.instance.random.NextDouble()*100);
            
            ABonus result = null;
            float sumLocal = 0;
            foreach(ABonus b in mBonus)
            {
                 float localProcent = b.chance * factorProcent;
                 sumLocal += localProcent;

                 if(roll < sumLocal)
                {
                    result = b;
                    break;
                }
            }

            // Null when the list is empty.
            return result;
        }
        public void sort()
        {
            // Orders entries by ascending chance, so the rarest take the lowest bands; the order
            // does not change the odds.
            mBonus.Sort((x, y) => ((x.chance == y.chance) ?  0:
                               (x.chance > y.chance? 1: -1) ) );
        }
        public ABonus getRandom()
        {
            int count = mBonus.Count;
            if(count == 0) return null;
            AHelper helper = ASingleton<AHelper>.instance;
            return mBonus[helper.random.Next(count)];
        }
        #endregion
    }
}
