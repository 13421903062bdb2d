// Stand-in for the lobby scene sceneGameSelection: a button per game ID the code routes (1, 2, 34, 40),
// each with its favourite button, and the favourites grid.
using System.Linq;
using Assets.scripts.common;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        private static void Lobby()
        {
            var canvas = Go("Canvas");
            var lobby = Add<gameSelection>("gameSelection", canvas);
            lobby._ErrorDialog = ErrorBox("_ErrorDialog", canvas, lobby.OnSystemError_Handler);
            var games = Go("Games", canvas);
            Set(lobby, "GameBtnList", new[] { (40, "100D"), (1, "1D"), (2, "2D"), (34, "220") }.Select(g =>
            {
                var button = Button("Game" + g.Item1, games, null, g.Item2);
                var game = button.gameObject.AddComponent<GameSelectionBtn>();
                game.GameID = g.Item1;
                button.onClick.AddListener(() => lobby.onGameLinkClick(game));
                Set(game, "imageHover", Add<Image>("imageHover", game.gameObject, false));
                Button("Fav", game.gameObject, game.SaveToFav, "Fav");
                ((Button.ButtonClickedEvent)typeof(GameSelectionBtn).GetField("onFavClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .GetValue(game)).AddListener(lobby.RefreshFavList);
                return game;
            }).ToList());
            Set(lobby, "btnFabGrid", Add<GridLayoutGroup>("Favourites", canvas));
            Set(lobby, "scrollRect", Add<ScrollRect>("scrollRect", canvas));
            Set(lobby, "KeyboardPanel", Go("KeyboardPanel", canvas, false));
            Set(lobby, "RetailerText", Label("RetailerText", canvas));
            Set(lobby, "RetailerBalance", Label("RetailerBalance", canvas));
            Button("btnSettings", canvas, lobby.SettingsClick, "Settings");
            Button("btnLogout", canvas, lobby.BackToLoginScene, "Log out");
        }
    }
}
