using System;
using UnityEngine;

namespace Static
{
    /// <summary>
    /// Keyboard shortcuts and the keyboard grid of the boards. A position is (row, column); a
    /// board cell is named by its index ("37" is row 3, column 7), a row or column input by
    /// "r_n_chance" or "c_n_chance".
    /// </summary>
    public static class Static_Keyboard
    {
        public enum BoardType
        {
            SingleBoard,
            DoubleBoard,
            RowColBoard,
            TripleBoard_0,
            TripleBoard_1,
            TripleBoard_2,
            TripleBoard_3,
            TripleBoard_4,
            TripleBoard_5,
            TripleBoard_6,
            TripleBoard_7,
            TripleBoard_8,
            TripleBoard_9
        }

        /// <summary>
        /// A scanner sends this character before and after the ticket number.
        /// </summary>
        public static char Key_Barcode { get; } = 'B';

        public static KeyCode Key_Close { get; } = KeyCode.Escape;
        public static KeyCode Key_NavGame { get; } = KeyCode.F1;
        public static KeyCode Key_NavResult { get; } = KeyCode.F2;
        public static KeyCode Key_NavReport { get; } = KeyCode.F3;
        public static KeyCode Key_Ticket { get; } = KeyCode.F4;
        public static KeyCode Key_Log { get; } = KeyCode.F5;
        public static KeyCode Key_LastTicket { get; } = KeyCode.F6;
        public static KeyCode Key_Claim { get; } = KeyCode.F7;
        public static KeyCode Key_CancelTicket { get; } = KeyCode.F8;
        public static KeyCode Key_Repeat { get; } = KeyCode.F9;
        public static KeyCode Key_Double { get; } = KeyCode.F10;
        public static KeyCode Key_Clear { get; } = KeyCode.F11;
        public static KeyCode Key_Bet { get; } = KeyCode.F12;
        public static KeyCode Key_BoardChange { get; } = KeyCode.Insert;
        public static KeyCode Key_Minimize { get; } = KeyCode.End;
        public static KeyCode Key_PageUp { get; } = KeyCode.PageUp;
        public static KeyCode Key_PageDown { get; } = KeyCode.PageDown;

        /// <summary>
        /// Rows and columns of a board: the row/column inputs are one line of column inputs and
        /// one line of row inputs; the one-digit game has a single line of ten cells.
        /// </summary>
        private static Tuple<int, int> GridSize(GameType game, BoardType board)
        {
            if (board == BoardType.RowColBoard)
                return new Tuple<int, int>(2, 10);
            if (game == GameType.Spin_to_Win)
                return new Tuple<int, int>(1, 10);
            return new Tuple<int, int>(10, 10);
        }

        /// <summary>
        /// The position an arrow key leads to; it stops at the board's edges.
        /// </summary>
        public static Tuple<int, int> GetNextPosition(KeyCode direction, Tuple<int, int> current, BoardType board, GameType game)
        {
            var size = GridSize(game, board);
            int row = current.Item1, col = current.Item2;
            switch (direction)
            {
                case KeyCode.LeftArrow: col--; break;
                case KeyCode.RightArrow: col++; break;
                case KeyCode.UpArrow: row--; break;
                case KeyCode.DownArrow: row++; break;
            }
            return new Tuple<int, int>(Mathf.Clamp(row, 0, size.Item1 - 1), Mathf.Clamp(col, 0, size.Item2 - 1));
        }

        /// <summary>
        /// The name of the cell or input at a position.
        /// </summary>
        public static string MovementGridItem(GameType game, BoardType board, Tuple<int, int> position)
        {
            if (board == BoardType.RowColBoard)
                return (position.Item1 == 0 ? "c_" : "r_") + position.Item2 + "_0";
            return (position.Item1 * GridSize(game, board).Item2 + position.Item2).ToString("D2");
        }

        /// <summary>
        /// The position of a named cell or input, the inverse of MovementGridItem.
        /// </summary>
        public static Tuple<int, int> MovementGridPosition(GameType game, BoardType board, string rowName)
        {
            if (board == BoardType.RowColBoard)
                return new Tuple<int, int>(rowName.StartsWith("c") ? 0 : 1, Convert.ToInt32(rowName.Split('_')[1]));
            int index = Convert.ToInt32(rowName);
            int columns = GridSize(game, board).Item2;
            return new Tuple<int, int>(index / columns, index % columns);
        }
    }
}
