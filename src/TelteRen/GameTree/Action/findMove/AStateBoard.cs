using System;
using Obbelia.Collections;
using Microsoft.Xna.Framework;

namespace TelteRen.GameTree.Action.findMove
{
    /// <summary>
    /// Класс описывает состояние изучения игрового поля.
    /// </summary>
    public class AStateBoard : AElementConstLength
    {
		/// <summary>
		/// Holds one search step: a saved board snapshot plus the ray and cell being explored.
		/// </summary>
		public AStateBoard()
		{
		}
        /// <summary>
        /// Данные.
        /// </summary>
        public byte[] data;
        /// <summary>
        /// Обрабатываемый луч.
        /// </summary>
        public int ray;
        /// <summary>
        /// Обрабатываемая ячейка.
        /// </summary>
        public Point cell = Point.Zero;
    }
}
