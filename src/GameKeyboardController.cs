/*
 * Drives the betting boards from the keyboard: arrow keys move a focus cursor, digit keys type
 * quantities into the focused item, and shortcut keys call actions on GameController100D. The
 * cursor is a (row, column) tuple that Static_Keyboard turns into an item name for the current
 * game type and board type. Items are matched to that name by RowColName among the
 * CardsKeyboardHandler objects collected in Start. Every input path does nothing while user input
 * is locked, while the claim window is active, or while no controller is set. Mouse clicks
 * reposition the cursor through MouseClickPositionChanged_External.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common;
using Assets.scripts.Games;
using Static;
using UnityEngine;
using BoardType = Static.Static_Keyboard.BoardType;

public class GameKeyboardController : MonoBehaviour
{
    /// <summary>
    /// This must be assigned before Start, because Start reads its claim window.
    /// </summary>
    [SerializeField] GameController100D controller;
    private ClaimWindow _claimWindow;

    // last time keyboard position
    Tuple<int, int> _LastKeyboardPosition;
    /// <summary>
    /// The cursor is set back to (0, 0) by a board change and by ResetCurrentPosition.
    /// </summary>
    Tuple<int, int> _CurrentKeyboardPosition = new Tuple<int, int>(0, 0);
    BoardType _selectedBoardType = BoardType.SingleBoard;

    List<CardsKeyboardHandler> _KeyboardItemList;
    /// <summary>
    /// This is true once a digit or delete has been applied to an item, so the next digit appends
    /// to the number instead of replacing it.
    /// </summary>
    private bool _KeyInputContinue;

    private void Start()
    {
        // The true argument includes inactive objects, so items hidden at Start can still be
        // reached once shown. The list is never rebuilt afterwards.
        _KeyboardItemList = FindObjectsOfType<CardsKeyboardHandler>(true).ToList();
        _claimWindow = controller._claimWindow;
    }

    private void Update()
    {
        // GetKeyDown gives one step per press, not one per frame while the key is held.
        if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.LeftArrow) ||
            Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            KeyboardMovement();
        }

        if (Input.anyKeyDown)
        {
            // Every key press reaches the digit entry and the shortcut check, arrows included; each
            // returns early unless one of its keys went down.
            ItemKeyInput();
            ShortcutKeyControl();
        }
    }

    private void KeyboardMovement()
    {
        if (Static_RuntimeVariable.LockUserInput)
            return;

        if (_claimWindow != null && _claimWindow.gameObject.activeInHierarchy)
            return;

        if (controller == null)
            return;

        var movementUsed = false;
        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.LeftArrow) ||
            Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.DownArrow))
        {
            movementUsed = true;
        }

        if (!movementUsed)
        {
            return;
        }

        if (_KeyboardItemList == null || _KeyboardItemList.Count == 0)
        {
            return;
        }

        // When several arrows are held, the last matching check wins, so Down beats Up, Up beats
        // Right, and Right beats Left.
        var movementDirection = KeyCode.LeftArrow;
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            movementDirection = KeyCode.LeftArrow;
        }

        if (Input.GetKey(KeyCode.RightArrow))
        {
            movementDirection = KeyCode.RightArrow;
        }

        if (Input.GetKey(KeyCode.UpArrow))
        {
            movementDirection = KeyCode.UpArrow;
        }

        if (Input.GetKey(KeyCode.DownArrow))
        {
            movementDirection = KeyCode.DownArrow;
        }

        // The old item loses its focus before the cursor moves, because afterwards its position is
        // no longer known here.
        _LastKeyboardPosition = _CurrentKeyboardPosition;
        SetItemFocusByPosition(_LastKeyboardPosition, false);
        _CurrentKeyboardPosition = Static_Keyboard.GetNextPosition(movementDirection, _LastKeyboardPosition,
            _selectedBoardType, Static_RuntimeVariable.SelectedGameType);
        SetItemFocusByPosition(_CurrentKeyboardPosition, true);
    }

    public void SetItemFocusByPosition(Tuple<int, int> position, bool value)
    {
        var selectItem = Static_Keyboard.MovementGridItem(Static_RuntimeVariable.SelectedGameType, _selectedBoardType, position);
        // The first item with a matching name is used. If nothing matches, nothing changes and no
        // error is raised.
        var item = _KeyboardItemList.Where(x => x.RowColName == selectItem).FirstOrDefault();
        if (item != null)
        {
            item.SetFocus(value);
        }
    }

    public void FocusCurrentPosition()
    {
        SetItemFocusByPosition(_CurrentKeyboardPosition, true);
    }

    /// <summary>
    /// Only the cursor is moved here; no item's focus is changed. A boardID of 1 selects
    /// RowColBoard, and any other value selects SingleBoard.
    /// </summary>
    public void MouseClickPositionChanged_External(string rowName, int boardID)
    {
        ChangeBoardType(boardID);
        var newPosition = Static_Keyboard.MovementGridPosition(Static_RuntimeVariable.SelectedGameType, _selectedBoardType, rowName);
        _CurrentKeyboardPosition = newPosition;
    }



    private void ItemKeyInput()
    {
        if (Static_RuntimeVariable.LockUserInput)
            return;

        if (_claimWindow != null && _claimWindow.gameObject.activeInHierarchy)
            return;

        if (controller == null)
            return;

        var nonMovementUsed = false;
        int inputQnty = 0;

        #region Input Check
        // The checks run in order and a later match overwrites inputQnty, so if several digits go
        // down in one frame the highest wins. Backspace or Delete, checked last, forces 0.
        if (Input.GetKeyDown(KeyCode.Alpha0) || Input.GetKeyDown(KeyCode.Keypad0))
        {
            nonMovementUsed = true;
            inputQnty = 0;
        }
        if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1))
        {
            nonMovementUsed = true;
            inputQnty = 1;
        }
        if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2))
        {
            nonMovementUsed = true;
            inputQnty = 2;
        }
        if (Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3))
        {
            nonMovementUsed = true;
            inputQnty = 3;
        }
        if (Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Keypad4))
        {
            nonMovementUsed = true;
            inputQnty = 4;
        }
        if (Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(KeyCode.Keypad5))
        {
            nonMovementUsed = true;
            inputQnty = 5;
        }
        if (Input.GetKeyDown(KeyCode.Alpha6) || Input.GetKeyDown(KeyCode.Keypad6))
        {
            nonMovementUsed = true;
            inputQnty = 6;
        }
        if (Input.GetKeyDown(KeyCode.Alpha7) || Input.GetKeyDown(KeyCode.Keypad7))
        {
            nonMovementUsed = true;
            inputQnty = 7;
        }
        if (Input.GetKeyDown(KeyCode.Alpha8) || Input.GetKeyDown(KeyCode.Keypad8))
        {
            nonMovementUsed = true;
            inputQnty = 8;
        }
        if (Input.GetKeyDown(KeyCode.Alpha9) || Input.GetKeyDown(KeyCode.Keypad9))
        {
            nonMovementUsed = true;
            inputQnty = 9;
        }
        if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Delete))
        {
            nonMovementUsed = true;
            inputQnty = 0;
        }
        #endregion


        // Any other key ends the typing run, so the next digit starts a new number.
        if (!nonMovementUsed)
        {
            if (_KeyInputContinue)
                _KeyInputContinue = false;
            return;
        }

        // The first focused item in the list receives the input.
        var currObject = _KeyboardItemList.Where(x => x.IsFocused == true).FirstOrDefault();

        if (currObject == null)
        {
            return;
        }

        // Row and column items keep their typed run in TempQnty and push it to the controller as a
        // Fixed value for All.
        if (currObject.IsRowOrCol)
        {
            var name = currObject.gameObject.name;

            if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Delete))
            {
                // Backspace sets the value to 0 outright; it does not remove the last digit.
                currObject.TempQnty = 0;
                controller.RowColMultiValueChange(name, currObject.TempQnty, Static_Function.MathAction.Fixed,
                    Static_Function.OddEvenAll.All);
            }
            else if (_KeyInputContinue && currObject.TempQnty > 0)
            {
                // Appending works by joining the text of the old number and the new digit.
                // Example: TempQnty 12 and key 5 give "125", which becomes 125. A run with more
                // digits than int can hold makes Convert.ToInt32 throw OverflowException.
                var value = Convert.ToInt32(currObject.TempQnty + inputQnty.ToString());
                controller.RowColMultiValueChange(name, value, Static_Function.MathAction.Fixed,
                    Static_Function.OddEvenAll.All);
                currObject.TempQnty = value;
            }
            else
            {
                // This branch is also taken when the stored value is 0, so typing 0 and then 7
                // gives 7, not 07.
                controller.RowColMultiValueChange(name, inputQnty, Static_Function.MathAction.Fixed,
                    Static_Function.OddEvenAll.All);
                currObject.TempQnty = inputQnty;
            }
        }
        else
        {
            // The boards of this controller are MultiPlayCards; the entry is stored as a typed one is.
            MultiPlayCards cardsControl = currObject.gameObject.GetComponent<MultiPlayCards>();
            // A focused item that is neither a row or column item nor a MultiPlayCards object is
            // ignored, and _KeyInputContinue stays as it was.
            if (cardsControl == null)
            {
                return;
            }

            if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Delete))
            {
                cardsControl.SetQuantity(0);
                // After every change the board data is stored and the total text is redrawn.
                controller.StoreBoardData();
                controller.UpdateTotalText();
            }
            else if (_KeyInputContinue && cardsControl.Quantity > 0)
            {
                // This uses the same text join as row items. Example: quantity 3 and key 4 give
                // 34.
                var value = Convert.ToInt32(cardsControl.Quantity + inputQnty.ToString());
                cardsControl.SetQuantityExclMin(value);
                controller.StoreBoardData();
                controller.UpdateTotalText();
            }
            else
            {
                cardsControl.SetQuantityExclMin(inputQnty);
                controller.StoreBoardData();
                controller.UpdateTotalText();
            }
        }

        // After Backspace this is also true, but the quantity is then 0, so the next digit still
        // starts a new number.
        _KeyInputContinue = true;
    }

    private void ShortcutKeyControl()
    {
        if (Static_RuntimeVariable.LockUserInput)
            return;

        if (_claimWindow != null && _claimWindow.gameObject.activeInHierarchy)
            return;

        if (controller == null)
            return;

        #region Shortcut Input Check
        var nonMovementUsed = false;
        if (Input.GetKeyDown(Static_Keyboard.Key_Bet) || Input.GetKeyDown(Static_Keyboard.Key_Clear) || Input.GetKeyDown(Static_Keyboard.Key_Repeat)
            || Input.GetKeyDown(Static_Keyboard.Key_Double) || Input.GetKeyDown(Static_Keyboard.Key_Claim) || Input.GetKeyDown(Static_Keyboard.Key_Ticket)
            || Input.GetKeyDown(Static_Keyboard.Key_Log) || Input.GetKeyDown(Static_Keyboard.Key_Close) || Input.GetKeyDown(Static_Keyboard.Key_Minimize)
            || Input.GetKeyDown(Static_Keyboard.Key_BoardChange) || Input.GetKeyDown(Static_Keyboard.Key_PageDown) || Input.GetKeyDown(Static_Keyboard.Key_PageUp)
            || Input.GetKeyDown(Static_Keyboard.Key_Bet) || Input.GetKeyDown(Static_Keyboard.Key_NavGame) || Input.GetKeyDown(Static_Keyboard.Key_NavResult)
            || Input.GetKeyDown(Static_Keyboard.Key_NavReport) || Input.GetKeyDown(Static_Keyboard.Key_LastTicket) || Input.GetKeyDown(Static_Keyboard.Key_CancelTicket)
            || Input.GetKeyDown(KeyCode.KeypadPeriod))
        {
            nonMovementUsed = true;
        }
        #endregion

        if (!nonMovementUsed)
            return;

        // The bet key does nothing while the retailer's AutoBet is on. The actions below are
        // separate checks, so several shortcut keys pressed in one frame each run.
        if (Input.GetKeyDown(Static_Keyboard.Key_Bet) && !Static_RuntimeVariable.Retailer_Data.AutoBet)
        {
            controller.ButtonClick_Bet();
        }
        if (Input.GetKeyDown(Static_Keyboard.Key_NavGame))
        {
            controller.NavigateToGame();
        }
        if (Input.GetKeyDown(Static_Keyboard.Key_NavResult))
        {
            controller.NavigateToResult();
        }
        if (Input.GetKeyDown(Static_Keyboard.Key_NavReport))
        {
            controller.NavigateToReport();
        }
        if (Input.GetKeyDown(Static_Keyboard.Key_Ticket))
        {
            controller.NavigateToHistory();
        }
        if (Input.GetKeyDown(Static_Keyboard.Key_LastTicket))
        {
            controller.ReprintLastTicket();
        }
        if (Input.GetKeyDown(Static_Keyboard.Key_Clear))
        {
            controller.ButtonClick_Clear();
        }
        if (Input.GetKeyDown(Static_Keyboard.Key_CancelTicket))
        {
            controller.ToolsBtnClick_Cancel();
        }
        if (Input.GetKeyDown(Static_Keyboard.Key_Claim))
        {
            controller.ToolsBtnClick_Claim();
        }
        if (Input.GetKeyDown(Static_Keyboard.Key_PageUp))
        {
        }
        if (Input.GetKeyDown(Static_Keyboard.Key_PageDown))
        {
        }
        if (Input.GetKeyDown(Static_Keyboard.Key_Minimize))
        {
        }
        // For Triple_Chance, this key cycles the board type through Single, Double and Triple_0 to
        // Triple_9, then back to Single. RowColBoard falls to the default case and stays
        // unchanged. Other game types only send the cursor back to (0, 0).
        if (Input.GetKeyDown(Static_Keyboard.Key_BoardChange))
        {
            if (Static_RuntimeVariable.SelectedGameType == GameType.Triple_Chance)
            {
                // The focus is cleared before the board type changes, because MovementGridItem
                // looks up the item for the current board type.
                SetItemFocusByPosition(_CurrentKeyboardPosition, false);
                _CurrentKeyboardPosition = new Tuple<int, int>(0, 0);

                switch (_selectedBoardType)
                {
                    case BoardType.SingleBoard: _selectedBoardType = BoardType.DoubleBoard; break;
                    case BoardType.DoubleBoard: _selectedBoardType = BoardType.TripleBoard_0; break;
                    case BoardType.TripleBoard_0: _selectedBoardType = BoardType.TripleBoard_1; break;
                    case BoardType.TripleBoard_1: _selectedBoardType = BoardType.TripleBoard_2; break;
                    case BoardType.TripleBoard_2: _selectedBoardType = BoardType.TripleBoard_3; break;
                    case BoardType.TripleBoard_3: _selectedBoardType = BoardType.TripleBoard_4; break;
                    case BoardType.TripleBoard_4: _selectedBoardType = BoardType.TripleBoard_5; break;
                    case BoardType.TripleBoard_5: _selectedBoardType = BoardType.TripleBoard_6; break;
                    case BoardType.TripleBoard_6: _selectedBoardType = BoardType.TripleBoard_7; break;
                    case BoardType.TripleBoard_7: _selectedBoardType = BoardType.TripleBoard_8; break;
                    case BoardType.TripleBoard_8: _selectedBoardType = BoardType.TripleBoard_9; break;
                    case BoardType.TripleBoard_9: _selectedBoardType = BoardType.SingleBoard; break;
                    default: break;
                }

                SetItemFocusByPosition(_CurrentKeyboardPosition, true);
                return;
            }

            SetItemFocusByPosition(_CurrentKeyboardPosition, false);
            _CurrentKeyboardPosition = new Tuple<int, int>(0, 0);
            SetItemFocusByPosition(_CurrentKeyboardPosition, true);
        }
    }

    /// <summary>
    /// Only RowColBoard and SingleBoard can be set here. The Double and Triple boards are reached
    /// only through the board-change key.
    /// </summary>
    public void ChangeBoardType(int BoardID)
    {
        if (BoardID == 1)
        {
            _selectedBoardType = BoardType.RowColBoard;
        }
        else
        {
            _selectedBoardType = BoardType.SingleBoard;
        }
    }

    public void MultiInputCheck(int CheckID)
    {
    }

    /// <summary>
    /// Only the tuple is reset; no focus highlight is moved.
    /// </summary>
    public void ResetCurrentPosition()
    {
        _CurrentKeyboardPosition = new Tuple<int, int>(0, 0);
    }
}
