using System;
using Microsoft.Xna.Framework;
using TelteRen.GameTree.GameObject;
using TelteRen.GameTree.Maps;
using Obbelia;

namespace TelteRen.GameTree.Action.findMove
{
	/// <summary>
	/// Class		: ASimpleBoard
	/// Description	: Простой класс для работы с деревом.
	/// </summary>
	public class ASimpleBoard
	{
		/// <summary>
		/// Конструктор по умолчанию.
		/// </summary>
		/// <param name="board">Базовый класс игрового поля.</param>
		public ASimpleBoard(ABoard board)
		{
			// The cell array spans the full board rectangle, but only cells passing isCorrectPos
			// are stored by saveData, so dataSize is smaller than width * height.
			mWidth = board.width;
			mHeight = board.height;
			mData = new TData[mWidth * mHeight];
			
			//Cчитаем количество необходимой для хранения информации памяти.
			mCountElement = 0;
			// Runs before fromBoard because mCountElement is readonly and fixes the buffer length
			// that saveData and restoreData accept.
			for (int i = 0; i < mHeight; ++i)
			{
				for (int j = 0; j < mWidth; ++j)
				{
					if (isCorrectPos(new Point(j, i)) == true)
					{
						mCountElement++;
					}
				}
			}

			//Заполняем данными класс
			fromBoard(board);
		}
		public bool fromBoard(ABoard board)
		{
			// A board of another size would index past mData, so it is refused and the copy keeps
			// its old contents.
			if (board.width != mWidth || board.height != mHeight)
			{
				return false;
			}
			for (int i = 0; i < mHeight; ++i)
			{
				for (int j = 0; j < mWidth; ++j)
				{				
					int index = i * mWidth + j;
					Point ptCell = new Point(j, i);
					if (board.isCorrectPos(ptCell) == false || board.isEnabled(ptCell) == false)
					{
						mData[index] = TData.disable;
					}
					else
					{
						ANode node = board.getObject(ptCell) as ANode;
						if (node == null)
						{
							// An empty cell that still holds a non-node object counts as blocked,
							// so growth can never enter it.
							mData[index] = board.isObject(ptCell) == true ? TData.disable : TData.enable;
						}
						else
						{
							// A node whose parent offset matches none of the six rays is stored as
							// root.
							TData data = TData.root;
							Point direct = node.parentCell.sub(ptCell);
							if (ABoard.ray[0] == direct) { data = TData.parentRay0; }
							if (ABoard.ray[1] == direct) { data = TData.parentRay1; }
							if (ABoard.ray[2] == direct) { data = TData.parentRay2; }
							if (ABoard.ray[3] == direct) { data = TData.parentRay3; }
							if (ABoard.ray[4] == direct) { data = TData.parentRay4; }
							if (ABoard.ray[5] == direct) { data = TData.parentRay5; }							
							mData[index] = data;
						}
					}
				}
			}
			return true;
		}
		/// <summary>
		/// Базовые члены доступа.
		/// </summary>
		public int width	{ get { return mWidth; } }
		public int height	{ get { return mHeight; } }

		/// <summary>
		/// Возвращает true если позиция корректна.
		/// </summary>
		/// <param name="ptCell">Позиция на игровом поле.</param>
		/// <returns></returns>
		public bool isCorrectPos(Point ptCell)
		{
			int i = ptCell.X; int j = ptCell.Y;
			// Hard-coded hex window on a 1..9 grid: both coordinates in 1..9 and their sum in
			// 6..14. For example (1,5) passes, while (1,4) fails because the sum is 5.
			if (i + j < 6 || i + j > 14 ||
				i < 1 || j < 1 || i > 9 || j > 9) return false;

			// The bounds checks only matter for boards narrower or shorter than 10 cells.
			if (ptCell.X < 0 || ptCell.X >= mWidth) return false;
			if (ptCell.Y < 0 || ptCell.Y >= mHeight) return false;
			return true;
		}
		/// <summary>
		/// Возвращает true если карта заполнена.
		/// </summary>
		public bool isFull()
		{
			for (int i = 0; i < mHeight; ++i)
			{
				for (int j = 0; j < mWidth; ++j)
				{
					Point ptCell = new Point(j, i);
					if (isCorrectPos(ptCell) == true && isFree(ptCell) == true) return false;
				}
			}
			return true;
		}
        /// <summary>
        /// Возвращает true если данный узел является последним (из него ничего не выросло).
        /// </summary>
        /// <param name="ptCell">Позиция.</param>
        /// <returns></returns>
        public bool isLastNode(Point ptCell)
		{
			if (isNode(ptCell) == false) return false;
			// A neighbour grew from this node when its stored ray points back here, i.e. the
			// opposite ray (i + 3 mod 6). For example, a neighbour at ray 0 with parentRay3 is a
			// child.
			for (int i = 0; i < 6; ++i)
			{
				Point pt = ABoard.ray[i].add(ptCell);
				// No bounds check here, so every neighbour of a node must lie inside mData. The
				// hex window keeps a one-cell margin for that.
				switch (mData[pt.Y * mWidth + pt.X])
				{
					case TData.parentRay0: if (i == 3) { return false; } break;
					case TData.parentRay1: if (i == 4) { return false; } break;
					case TData.parentRay2: if (i == 5) { return false; } break;
					case TData.parentRay3: if (i == 0) { return false; } break;
					case TData.parentRay4: if (i == 1) { return false; } break;
					case TData.parentRay5: if (i == 2) { return false; } break;
				}
			}
			return true;
        }
        /// <summary>
        /// Возвращает true если позиция на карте является узлом.
        /// </summary>
        /// <param name="ptCell">Позиция.</param>
        /// <returns></returns>
        public bool isNode(Point ptCell)
		{
			switch (mData[ptCell.Y * mWidth + ptCell.X])
			{
				case TData.disable:			return false;
				case TData.enable:			return false;
				case TData.parentRay0:		return true;
				case TData.parentRay1:		return true;
				case TData.parentRay2:		return true;
				case TData.parentRay3:		return true;
				case TData.parentRay4:		return true;
				case TData.parentRay5:		return true;
				case TData.root:			return true;
			}
			return false;
		}
        /// <summary>
        /// Возвращает true если указанная позиция на игровом поле является свободной.
        /// </summary>
        /// <param name="ptCell">Позиция.</param>
        /// <returns></returns>
        public bool isFree(Point ptCell)
		{
			if (mData[ptCell.Y * mWidth + ptCell.X] != TData.enable) return false;
			return true;
		}
		public bool isEnabled(Point ptCell)
		{
			if (mData[ptCell.Y * mWidth + ptCell.X] != TData.disable) return true;
			return false;
		}
        /// <summary>
        /// Возвращает true если позиция на игровом поле является корневой.
		/// </summary>
		public bool isRoot(Point ptCell)
		{
			if (mData[ptCell.Y * mWidth + ptCell.X] != TData.root) return false;
			return true;
		}
		/// <summary>
		/// Возвращает родительскую позицию.
		/// </summary>
		/// <param name="ptCell">Узел.</param>
		public Point getParentCell(Point ptCell)
		{
			switch (mData[ptCell.Y * mWidth + ptCell.X])
			{
				// Point.Zero doubles as "no parent". The cell (0,0) is never a correct position,
				// so it cannot collide with a real parent.
				case TData.disable:			return Point.Zero;
				case TData.enable:			return Point.Zero;
				case TData.parentRay0:		return ABoard.ray[0].add(ptCell);
				case TData.parentRay1:		return ABoard.ray[1].add(ptCell);
				case TData.parentRay2:		return ABoard.ray[2].add(ptCell);
				case TData.parentRay3:		return ABoard.ray[3].add(ptCell);
				case TData.parentRay4:		return ABoard.ray[4].add(ptCell);
				case TData.parentRay5:		return ABoard.ray[5].add(ptCell);
				case TData.root:			return Point.Zero;
			}
			return Point.Zero;
		}
        /// <summary>
        /// Returns the index-th growable node in row-major order, or Point.Zero when index is past
        /// the last one.
        /// </summary>
        public Point getGrowrhNode(int index)
        {
            int ind = 0;
            for (int i = 0; i < mHeight; ++i)
            {
                for (int j = 0; j < mWidth; ++j)
                {
                    Point ptCell = new Point(j, i);
                    if (isGrowrh(ptCell) == true)
                    {
                        if (ind == index) return ptCell;
                        ind++;
                    }
                }
            }
            return Point.Zero;
        }
        /// <summary>
        /// Возвращает true если указанный узел можно развить.
        /// </summary>
        /// <param name="ptCell">Узел.</param>
        public bool isGrowrh(Point ptCell)
		{
			//Проверяем, этот адрес корректен? 
			if (isCorrectPos(ptCell) == false) return false;
			//Данный узел можно увеличить только из последнего? И 
			//если идти дальше, то это уже будет неверно.
			if (isLastNode(ptCell) == false) return false;
			//Делаем небходимое количество проверок.
			if (mData[ptCell.Y * mWidth + ptCell.X] == TData.root)
			{
				// A root may grow in any of the six directions, while other nodes only grow
				// forward or sideways from their parent ray.
				if (isFree(ABoard.ray[0].add(ptCell)) == true ||
					isFree(ABoard.ray[1].add(ptCell)) == true ||
					isFree(ABoard.ray[2].add(ptCell)) == true ||
					isFree(ABoard.ray[3].add(ptCell)) == true ||
					isFree(ABoard.ray[4].add(ptCell)) == true ||
					isFree(ABoard.ray[5].add(ptCell)) == true) return true;
				return false;
			}

			Point ptForward = Point.Zero;
			Point ptLaterallyLeft = Point.Zero;
			Point ptLaterallyRight = Point.Zero;
			calcGrowrh(ptCell, ref ptForward, ref ptLaterallyLeft, ref ptLaterallyRight);
			// Point.Zero means "blocked", which is unambiguous for the same reason as in
			// getParentCell.
			if (ptForward == Point.Zero && 
				ptLaterallyLeft == Point.Zero && 
				ptLaterallyRight == Point.Zero) return false;
			return true;
		}
        /// <summary>
        /// Возвращает true если проточка указанного узла в указанном направлении возможна.
        /// </summary>
        /// <param name="ptCell">Ячейка.</param>
        /// <param name="typeGrowrh">Тип роста.</param>
        /// <returns></returns>
        public bool growrh(Point ptCell, ETypeGrowrh typeGrowrh)
		{
			//Проверяем, этот адрес корректен? 
			if (isCorrectPos(ptCell) == false) return false;
			//Данный узел можно увеличить только из последнего? И 
			//если идти дальше, то это уже будет неверно.
			if (isLastNode(ptCell) == false) return false;
			TData info = mData[ptCell.Y * mWidth + ptCell.X];

			bool bForward		= false;
			bool bRightSide		= false;
			bool bLeftSide		= false;
			// up and down apply only to a root. For any other node they leave all three flags
			// false and the call returns false.
			switch (typeGrowrh)
			{
				case ETypeGrowrh.up :
					if (info == TData.root)
					{
						// All three rays are attempted, not short-circuited, so every free one is
						// filled.
						bForward = growrhRay(ptCell, 0);
						bRightSide = growrhRay(ptCell, 2);
						bLeftSide = growrhRay(ptCell, 4);
					}
					break;
				case ETypeGrowrh.down:
					if (info == TData.root)
					{
						bForward = growrhRay(ptCell, 1);
						bRightSide = growrhRay(ptCell, 3);
						bLeftSide = growrhRay(ptCell, 5);
					}
					break;
				case ETypeGrowrh.forward:
					int ray = parentRay(info);
					if (ray < 0) return false;
					// Forward is opposite the parent: parentRay1 grows along ray 4.
					int _rayForward = ray + 3;
					if (_rayForward > 5) _rayForward -= 6;
					bForward = growrhRay(ptCell, _rayForward);
					break;
				case ETypeGrowrh.laterally:
					int _ray = parentRay(info);
					if (_ray < 0) return false;
					// Sideways is ±2 from the parent ray, wrapped into 0..5. For example,
					// parentRay5 grows along rays 1 and 3.
					int _rayPlus2 = _ray + 2;
					if (_rayPlus2 > 5) _rayPlus2 -= 6;
					bRightSide = growrhRay(ptCell, _rayPlus2);
					int _rayMinus2 = _ray - 2;
					if (_rayMinus2 < 0) _rayMinus2 += 6;
					bLeftSide = growrhRay(ptCell, _rayMinus2);
					break;
			}
			if ((bForward | bRightSide | bLeftSide) == false) return false;
			return true;
		}
        /// <summary>
        /// Возвращает true если проточка указанного узла в указанном направлении возможна.
        /// </summary>
        /// <param name="ipt">Ячейка.</param>
        /// <param name="ray">Луч.</param>
        private bool growrhRay(Point ipt, int ray)
		{
			Point ptCell = ABoard.ray[ray].add(ipt);
			// Writes the new cell immediately, so a successful call mutates the board. Callers
			// snapshot with saveData first to undo.
			if (isFree(ptCell) == false) return false;
			TData data = TData.root;
			switch (ray)
			{
				// The child stores the ray leading back to this node, which is the opposite ray
				// (ray + 3 mod 6).
				case 0: data = TData.parentRay3; break;
				case 1: data = TData.parentRay4; break;
				case 2: data = TData.parentRay5; break;
				case 3: data = TData.parentRay0; break;
				case 4: data = TData.parentRay1; break;
				case 5: data = TData.parentRay2; break;
			}
			mData[ptCell.Y * mWidth + ptCell.X] = data;
			return true;
		}
        /// <summary>
        /// Расчитывает позицию роста. 
        /// </summary>
        /// <param name="ptCell">Ячейка.</param>
        /// <param name="ptForward">Рост вперед.</param>
        /// <param name="ptLaterallyLeft">Рост влево.</param>
        /// <param name="ptLaterallyRight">Рост вправо.</param>
        private void calcGrowrh(Point ptCell, ref Point ptForward, ref Point ptLaterallyLeft, ref Point ptLaterallyRight)
		{
			ptForward = Point.Zero;
			ptLaterallyLeft = Point.Zero;
			ptLaterallyRight = Point.Zero;
			TData node = mData[ptCell.Y * mWidth + ptCell.X];
			int ray = parentRay(node);
			if (ray < 0) return;
			int _ray = ray + 3;
			if (_ray > 5) _ray -= 6;
			Point pt = ABoard.ray[_ray].add(ptCell);
			if (isFree(pt) == true) ptForward = pt;
			// Uses the same +3 / ±2 ray choice as growrh, so isGrowrh agrees with what growrh can
			// do.
			_ray = ray + 2;
			if (_ray > 5) _ray -= 6;
			pt = ABoard.ray[_ray].add(ptCell);
			if (isFree(pt) == true) ptLaterallyLeft = pt;
			_ray = ray - 2;
			if (_ray < 0) _ray += 6;
			pt = ABoard.ray[_ray].add(ptCell);
			if (isFree(pt) == true) ptLaterallyRight = pt;
		}
        /// <summary>
        /// Возвращает луч, которым был получен данный узел.
        /// </summary>
        /// <param name="node">Узел.</param>
        private int parentRay(TData node)
		{
			switch (node)
			{
				case TData.parentRay0:		return 0;
				case TData.parentRay1:		return 1;
				case TData.parentRay2:		return 2;
				case TData.parentRay3:		return 3;
				case TData.parentRay4:		return 4;
				case TData.parentRay5:		return 5;
			}
			return -1;
		}
        /// <summary>
        /// Вовзращаем размер необходимый для сохранения информации о данных.
        /// </summary>
        /// <returns></returns>
        public int dataSize()
		{
			return mCountElement;
		}
        /// <summary>
        /// Сохранить данные в буфере.
        /// </summary>
        /// <param name="buf"></param>
        public bool saveData(byte[] buf)
		{
			// The buffer must be exactly dataSize() bytes. Cells are written in row-major order
			// over correct positions only.
			if (buf == null || buf.Length != mCountElement) return false;

			int ind = 0;
			for (int i = 0; i < mHeight; ++i)
			{
				for (int j = 0; j < mWidth; ++j)
				{
					Point ptCell = new Point(j, i);
					if (isCorrectPos(ptCell) == true)
					{
                        // Byte codes 1..9 each match one TData value, and restoreData must use the
                        // same table.
                        byte val = 0;
						switch (mData[i * mWidth + j])
						{
							case TData.disable:			val = 1; break;
							case TData.enable:			val = 2; break;
							case TData.root:			val = 3; break;
							case TData.parentRay0:		val = 4; break;
							case TData.parentRay1:		val = 5; break;
							case TData.parentRay2:		val = 6; break;
							case TData.parentRay3:		val = 7; break;
							case TData.parentRay4:		val = 8; break;
							case TData.parentRay5:		val = 9; break;
						}
                        buf[ind] = val;
						ind++;
					}
				}
			}
			return true;
		}
        /// <summary>
        /// Востановить данные из буфера в игровое поле.
        /// </summary>
        /// <param name="buf"></param>
        public bool restoreData(byte[] buf)
		{
			if (buf == null || buf.Length != mCountElement) return false;

			int ind = 0;
			for (int i = 0; i < mHeight; ++i)
			{
				for (int j = 0; j < mWidth; ++j)
				{
					Point ptCell = new Point(j, i);
					if (isCorrectPos(ptCell) == true)
					{
						// Any unknown byte, including 0, restores as disable.
						TData cell = TData.disable;
						switch (buf[ind])
						{
							case 1:    cell = TData.disable; break;
							case 2:    cell = TData.enable; break;
							case 3:    cell = TData.root; break;
							case 4:    cell = TData.parentRay0; break;
							case 5:    cell = TData.parentRay1; break;
							case 6:    cell = TData.parentRay2; break;
							case 7:    cell = TData.parentRay3; break;
							case 8:    cell = TData.parentRay4; break;
							case 9:    cell = TData.parentRay5; break;
						}
						mData[i * mWidth + j] = cell;
						ind++;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Данные, которые хранятся в ячейках игрового поля.
		/// </summary>
		enum TData
		{
			/// <summary>
			/// Ячейка запрещена.
			/// </summary>
			disable,
			/// <summary>
			/// Ячейка свободна.
			/// </summary>
			enable,
			/// <summary>
			/// Корневой узел.
			/// </summary>
			root,
			/// <summary>
			/// Рост с луча 0.
			/// </summary>
			parentRay0,
			/// <summary>
			/// Рост с луча 1.
			/// </summary>
			parentRay1,
			/// <summary>
			/// Рост с луча 2.
			/// </summary>
			parentRay2,
			/// <summary>
			/// Рост с луча 3.
			/// </summary>
			parentRay3,
			/// <summary>
			/// Рост с луча 4.
			/// </summary>
			parentRay4,
			/// <summary>
			/// Рост с луча 5.
			/// </summary>
			parentRay5,
		}

		/// <summary>
		/// Члены класса.
		/// </summary>
		private readonly
			int						mWidth;
		private readonly
			int						mHeight;
		private readonly
			TData[]					mData;
		private readonly
			int						mCountElement;
	}
}
