// Stand-in for the Unity player's scenes: each entry builds the GameObjects of a scene the code loads,
// adds the project's components, sets the serialized fields its jobs read and wires its UI events.
using System;
using System.Collections.Generic;
using Assets.scripts.common;
using Assets.scripts.Print;
using Assets.scripts.Utility;
using Static;
using UnityEngine;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        public static readonly Dictionary<string, Action> Table = new Dictionary<string, Action>
        {
            { "sceneLogin", Login },
            { "sceneUpdater", Updater },
            { "sceneGameSelection", Lobby },
            { "sceneGame100D", Game100D },
            { "sceneGame1D", Game1D },
            { "sceneGame2D", Game2D },
            { "sceneGame220", Game220 },
            { "sceneTicketDetailsNew", TicketScreen },
            { "sceneGameHistory", TicketScreen },
            { "sceneLogData", LogScreen },
            { "sceneReport", ReportScreen },
            { "sceneResult", ResultScreen },
            { "sceneSettings", Settings },
            { "scenePassword", Password },
        };

        public static Action Find(string name) => Table.TryGetValue(name, out var build) ? build : null;

        private static void Login()
        {
            var canvas = Go("Canvas");
            var login = Add<LoginScript>("LoginScript", canvas);
            login.TextEmail = Input("TextEmail", canvas);
            login.TextPassword = Input("TextPassword", canvas);
            login.lblVersionInfo = Label("lblVersionInfo", canvas);
            login.PopupDialog = Popup("PopupDialog", canvas);
            login.ErrorMsgBox = ErrorBox("ErrorMsgBox", canvas, login.OnSystemError_Handler, login.CloseErrorDialog);
            Button("btnLogin", canvas, login.LoginValidate, "Login");
            Button("btnSave", canvas, login.SaveCredential, "Save");

            // The objects that live on across scenes.
            Add<AuthTokenHit>("AuthTokenHit");
            Add<ExceptionManager>("ExceptionManager");
            var preserved = Go("GameObjectPreserve");
            preserved.AddComponent<GameObjectPreserve>();
            preserved.AddComponent<PrintHandler>().popupMsg = login.PopupDialog;
        }

        private static void Updater()
        {
            var canvas = Go("Canvas");
            var updater = Add<UpdateScript>("UpdateScript", canvas);
            updater.textInfo = Label("textInfo", canvas);
            Button("btnClose", canvas, updater.CloseApplication, "Close");
        }
    }
}
