/*
 * Builds a fixed set of named text styles as public static fields. Each one is created during type
 * initialization by passing a FontFace, a font size and colors to the TextStyle constructor,
 * sometimes with extra numbers and colors. Callers read a field to style a label, so every caller
 * gets the same instance. The fields are not readonly, so assigning one replaces that style for
 * every reader after the assignment.
 */
using UnityEngine;
using ui.q.types;

namespace ui.q.raw.txt
{
    public static class TxtPreset
    {
        /// <summary>
        /// Header, WindowTitle and Tab use the same six-argument shape: face, size, a first color,
        /// a number, a second color and a trailing 0. Header and WindowTitle share both colors and
        /// differ only in size (40 against 60) and in the fourth argument (2 against 0.8).
        /// </summary>
        public static TextStyle Header = new TextStyle(FontFace.Cartonsix, 40, new Color32(79, 56, 43, 255), 2,
            new Color32(248, 195, 129, 255), 0);

        //HeaderPlayerLvl
        public static TextStyle HeaderPlayerLvl = new TextStyle(FontFace.Cartonsix, 40, Color.white, 0, new Color(), 0.8,
            new Color32(89, 36, 0, 255), true, new Color32(252, 255, 159, 255), new Color32(255, 183, 0, 255));

        public static TextStyle WindowTitle = new TextStyle(FontFace.Cartonsix, 60, new Color32(79, 56, 43, 255), 0.8, new Color32(248, 195, 129, 255), 0);
        
        public static TextStyle Tab = new TextStyle(FontFace.CalibriBold, 28, new Color32(100, 77, 64, 255), 0.4, new Color32(245, 205, 159, 255), 0);

        /// <summary>
        /// Accent and Normal pass just face, size and color, and differ only in face, bold against
        /// regular. Comment below repeats Normal's color at size 24 and adds a trailing 0.
        /// </summary>
        public static TextStyle Accent = new TextStyle(FontFace.CalibriBold, 28, new Color32(100, 77, 64, 255));
        public static TextStyle Normal = new TextStyle(FontFace.Calibri, 28, new Color32(100, 77, 64, 255));

        //AhoyVictory
        public static TextStyle AhoyVictory = new TextStyle(FontFace.Cartonsix, 56, Color.white, 0, new Color(), 0.6,
            new Color32(153, 0, 0, 255), true, new Color32(255, 221, 0, 255), new Color32(255, 146, 0, 255));

        //AhoyDefeat
        public static TextStyle AhoyDefeat = new TextStyle(FontFace.Cartonsix, 56, Color.white, 0, new Color(), 0.6,
            new Color32(23, 23, 23, 255), true, new Color32(255, 0, 0, 255), new Color32(176, 0, 0, 255));
        
        //AhoyYellow
        public static TextStyle AhoyYellow = new TextStyle(FontFace.CalibriBold, 28,
            new Color32(255, 225, 0, 255), 0);

        //AhoyAccent
        public static TextStyle AhoyAccent = new TextStyle(FontFace.CalibriBold, 28,
            new Color32(206, 179, 140, 255), 0);

        //AhoyNormal
        public static TextStyle AhoyNormal = new TextStyle(FontFace.Calibri, 28,
             new Color32(206, 179, 140, 255), 0);
        
        //AhoySmall
        public static TextStyle AhoySmall = new TextStyle(FontFace.CalibriBold, 24, 
            new Color32(206, 179, 140, 255), 0);
        
        //BtnGreen
        public static TextStyle BtnGreen = new TextStyle(FontFace.CalibriBold, 28, new Color32(62, 79, 43, 255), 0.4, new Color32(220, 248, 129, 255), 0);
        
        //BtnBlue
        public static TextStyle BtnBlue = new TextStyle(FontFace.CalibriBold, 28, new Color32(22, 70, 84, 255), 0.4, new Color32(129, 248, 240, 255), 0);
        
        //BtnDisabled
        public static TextStyle BtnDisabled = new TextStyle(FontFace.CalibriBold, 28, new Color32(79, 56, 43, 255), 0.4, new Color32(204, 145, 110, 255), 0);
        
        //MapText
        public static TextStyle MapText = new TextStyle(FontFace.CalibriBold, 28,
            new Color32(255, 225, 255, 255), 0);
        
        //SkillAmount
        public static TextStyle SkillAmount = new TextStyle(FontFace.CalibriBold, 28,
            new Color32(255, 245, 217, 255), 0);
        
        public static TextStyle Comment = new TextStyle(FontFace.Calibri, 24, new Color32(100,77,64,255), 0);

        //BattleHUD/CoreStat
        
        public static TextStyle CoreAttr = new TextStyle(FontFace.CalibriBold, 24, Color.white, 0, new Color(), 0.25, new Color32(41,20,13,255));
        
        /// <summary>
        /// The battle HUD presets share CalibriBold at 28, a zero fourth argument, new Color() with
        /// all four components zero, 0.25 and the dark color (41,20,13). Only the first color tells
        /// damage, critical damage, health and dodge apart, while CoreAttr above uses white at 24.
        /// </summary>
        public static TextStyle CoreDamage = new TextStyle(FontFace.CalibriBold, 28, new Color32(255,183,0,255), 0, new Color(), 0.25, new Color32(41,20,13,255));
        
        public static TextStyle CoreCritDamage = new TextStyle(FontFace.CalibriBold, 28, new Color32(255,0,0,255), 0, new Color(), 0.25, new Color32(41,20,13,255));
        
        public static TextStyle CoreHealth = new TextStyle(FontFace.CalibriBold, 28, new Color32(170,232,0,255), 0, new Color(), 0.25, new Color32(41,20,13,255));
        
        public static TextStyle CoreDodge = new TextStyle(FontFace.CalibriBold, 28, new Color32(0,207,255,255), 0, new Color(), 0.25, new Color32(41,20,13,255));

        //Loading
        public static TextStyle Preloader = new TextStyle(FontFace.CalibriBold, 28, new Color32(255,255,255,255), 0, new Color(), 0, new Color());

        /// <summary>
        /// Version is the smallest preset, at size 14. It and the loading-group styles around it
        /// pass zeros and new Color() for every argument after the first color.
        /// </summary>
        public static TextStyle Version = new TextStyle(FontFace.CalibriBold, 14, Color.white, 0, new Color(), 0, new Color());

        public static TextStyle CollectionLevel = new TextStyle(FontFace.CalibriBold, 20, new Color32(255,245,217,255), 0, new Color(), 0, new Color());

        public static TextStyle SpinnerText = new TextStyle(FontFace.CalibriBold, 24, new Color32(255,255,255,255), 0, new Color(), 0, new Color());

        public static TextStyle SlotTimer = new TextStyle(FontFace.CalibriBold, 40, new Color32(100,77,64,255), 0, new Color(), 0, new Color());
    }
}
