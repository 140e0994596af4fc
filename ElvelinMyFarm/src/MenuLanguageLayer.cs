/*
 * A colour-filled CocosSharp layer that shows ten flag buttons in two rows of five, with a
 * hedgehog picture in the lower left and a cancel button in the lower right. Its children are
 * created in AddedToScene, and their positions scale from the MaxX and MaxY of the shared
 * GlobalSettings instance. Tapping a flag sends the tapped item to ChangeLanguage, which maps the
 * item's Name to a Language value, passes it to the injected LanguageService and pushes the menu
 * scene. Cancel pushes the same scene without changing the language.
 */
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Entities.System;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Language;

using CocosSharp;

namespace Elvelin.MyFarm
{
    public class MenuLanguageLayer : CCLayerColor
    {
        /// <summary>
        /// Shared settings whose MaxX and MaxY bounds every position in this layer is scaled from.
        /// </summary>
        private GlobalSettings _globalSettings;
        /// <summary>
        /// Each flag item's Name is the key ChangeLanguage compares against, so a Name and its
        /// branch there must be changed together.
        /// </summary>
        private CCMenuItemImage _buttonFlagItemPl;
        private CCMenuItemImage _buttonFlagItemEng;
        private CCMenuItemImage _buttonFlagItemRus;
        private CCMenuItemImage _buttonFlagItemDe;
        private CCMenuItemImage _buttonFlagItemEs;
        private CCMenuItemImage _buttonFlagItemHi;
        private CCMenuItemImage _buttonFlagItemAr;
        private CCMenuItemImage _buttonFlagItemBr;
        private CCMenuItemImage _buttonFlagItemPt;
        private CCMenuItemImage _buttonFlagItemIt;

        private LanguageService _languageService;

        public MenuLanguageLayer(LanguageService languageService)
        {
            _languageService = languageService;
            _globalSettings = GlobalSettings.Instance;
            // 255 is full opacity, so the green colour hides whatever lies behind the layer.
            Opacity = 255;
            Color = new CCColor3B(58, 173, 53);
        }

        private void AddScennery()
        {
            // With a lower-left anchor, the picture's bottom-left corner sits 5% in from both
            // edges, e.g. MaxX 1000 and MaxY 600 give (50, 30).
            var hedgehog = new BaseEntity("Images/Hedgehog/hedgehogBig.png")
            {
                AnchorPoint = CCPoint.AnchorLowerLeft,
                Position = new CCPoint(_globalSettings.MaxX*0.05f, _globalSettings.MaxY*0.05f)
            };
            AddChild(hedgehog);
        }

        private void AddButtons()
        {
            // The same image is given for the normal and selected states, so a pressed flag looks
            // unchanged.
            _buttonFlagItemPl = new CCMenuItemImage("Images/System/buttonFlagPl.png", "Images/System/buttonFlagPl.png", ChangeLanguage)
            {
                Name = "pl"
            };

            _buttonFlagItemEng = new CCMenuItemImage("Images/System/buttonFlagEng.png", "Images/System/buttonFlagEng.png", ChangeLanguage)
            {
                Name = "en"
            };

            _buttonFlagItemRus = new CCMenuItemImage("Images/System/buttonFlagRus.png", "Images/System/buttonFlagRus.png", ChangeLanguage)
            {
                Name = "ru"
            };

            _buttonFlagItemDe = new CCMenuItemImage("Images/System/buttonFlagDe.png", "Images/System/buttonFlagDe.png", ChangeLanguage)
            {
                Name = "de"
            };

            _buttonFlagItemEs = new CCMenuItemImage("Images/System/buttonFlagEs.png", "Images/System/buttonFlagEs.png", ChangeLanguage)
            {
                Name = "es"
            };

            _buttonFlagItemPt = new CCMenuItemImage("Images/System/buttonFlagPt.png", "Images/System/buttonFlagPt.png", ChangeLanguage)
            {
                Name = "pt"
            };

            _buttonFlagItemBr = new CCMenuItemImage("Images/System/buttonFlagBr.png", "Images/System/buttonFlagBr.png", ChangeLanguage)
            {
                Name = "br"
            };

            _buttonFlagItemIt = new CCMenuItemImage("Images/System/buttonFlagIt.png", "Images/System/buttonFlagIt.png", ChangeLanguage)
            {
                Name = "it"
            };

            _buttonFlagItemHi = new CCMenuItemImage("Images/System/buttonFlagHi.png", "Images/System/buttonFlagHi.png", ChangeLanguage)
            {
                Name = "hi"
            };

            _buttonFlagItemAr = new CCMenuItemImage("Images/System/buttonFlagAr.png", "Images/System/buttonFlagAr.png", ChangeLanguage)
            {
                Name = "ar"
            };

            // Argument order sets the left-to-right order of flags in each row, and 25 is the
            // padding between neighbouring items.
            var menu1 = new CCMenu(_buttonFlagItemPl, _buttonFlagItemEng, _buttonFlagItemRus, _buttonFlagItemDe, _buttonFlagItemEs);
            menu1.AlignItemsHorizontally(25);

            var menu2 = new CCMenu(_buttonFlagItemPt, _buttonFlagItemBr, _buttonFlagItemIt, _buttonFlagItemHi, _buttonFlagItemAr);
            menu2.AlignItemsHorizontally(25);

            AddChild(menu1);
            AddChild(menu2);

            menu1.AnchorPoint = CCPoint.AnchorMiddle;
            menu2.AnchorPoint = CCPoint.AnchorMiddle;

            // Both rows are centred on the middle of the screen and offset up or down by 0.6 of
            // the Polish flag's height, so rows of equal-height flags leave a gap of 0.2 of that
            // height; e.g. MaxY 600 and height 100 put the rows at 360 and 240.
            menu1.PositionY = _globalSettings.MaxY * 0.5f + _buttonFlagItemPl.ContentSize.Height * 0.6f;
            menu1.PositionX = _globalSettings.MaxX * 0.5f;
            menu1.ContentSize = new CCSize(_globalSettings.MaxX * 0.8f, _globalSettings.MaxY * 0.8f);

            menu2.PositionY = _globalSettings.MaxY * 0.5f - _buttonFlagItemPl.ContentSize.Height * 0.6f;
            menu2.PositionX = _globalSettings.MaxX * 0.5f;
            menu2.ContentSize = new CCSize(_globalSettings.MaxX * 0.8f, _globalSettings.MaxY * 0.8f);
        }

        private void AddCancelButton()
        {
            var cancelButton = new ButtonImage("Images/System/buttonCancel.png")
            {
                Opacity = 100,
                OnClick = Cancel
            };
            AddChild(cancelButton);
            // The scaled width sets both offsets, so the button sits one button-width in from the
            // right edge and one button-width up from the bottom.
            cancelButton.PositionX = _globalSettings.MaxX - cancelButton.ScaledContentSize.Width;
            cancelButton.PositionY = cancelButton.ScaledContentSize.Width;
        }

        /// <summary>
        /// Children are added in this order, so at equal z-order the buttons draw above the
        /// hedgehog.
        /// </summary>
        protected override void AddedToScene()
        {
            AddScennery();
            AddButtons();
            AddCancelButton();
            base.AddedToScene();
        }

        private void Cancel()
        {
            CCAudioEngine.SharedEngine.PlayEffect("Sounds/buttonMenu.wav");

            // PushScene keeps this scene on the director's stack instead of replacing it.
            Director.PushScene(GamePage.MenuScene);
        }

        private void ChangeLanguage(object obj)
        {
            CCAudioEngine.SharedEngine.PlayEffect("Sounds/buttonMenu.wav");


            // obj is the tapped flag item, and its Name chooses the language; all ten names
            // differ, so at most one branch runs. "br" and "pt" map to separate Brazilian and
            // Portuguese values.
            if ((obj as CCNode).Name == "en")
            {
                _languageService.ChangeLanguage(Enums.Language.English);
            }
            else if ((obj as CCNode).Name == "pl")
            {
                _languageService.ChangeLanguage(Enums.Language.Polish);
            }
            if ((obj as CCNode).Name == "ru")
            {
                _languageService.ChangeLanguage(Enums.Language.Russian);
            }
            if ((obj as CCNode).Name == "de")
            {
                _languageService.ChangeLanguage(Enums.Language.German);
            }
            if ((obj as CCNode).Name == "es")
            {
                _languageService.ChangeLanguage(Enums.Language.Spanish);
            }
            if ((obj as CCNode).Name == "hi")
            {
                _languageService.ChangeLanguage(Enums.Language.Hindi);
            }
            if ((obj as CCNode).Name == "ar")
            {
                _languageService.ChangeLanguage(Enums.Language.Arabic);
            }
            if ((obj as CCNode).Name == "br")
            {
                _languageService.ChangeLanguage(Enums.Language.Brazilian);
            }
            if ((obj as CCNode).Name == "pt")
            {
                _languageService.ChangeLanguage(Enums.Language.Portuguese);
            }
            if ((obj as CCNode).Name == "it")
            {
                _languageService.ChangeLanguage(Enums.Language.Italian);
            }
            
            // This runs whether or not a branch matched, so an unknown Name returns to the menu
            // with the language unchanged.
            Director.PushScene(GamePage.MenuScene);
        }
    }
}
