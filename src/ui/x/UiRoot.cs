/*
 * Keeps one lazily built root for the UI tree: the first Add or Update builds it, turns the main
 * camera into an orthographic view and gives the root a canvas drawn through that camera. Update
 * runs a full layout pass from the root. UpdateZ keeps a list of rect transforms sorted by depth,
 * and each one's place in that list is also its sibling index under the root. The nested raycaster
 * keeps only hits on buttons or scroll mouse handlers.
 */
using System;
using ui.q.helpers;
using ui.q.types;
using ui.x.raw;
using ui.x.support;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using utils.lang;

namespace ui.x
{
    public sealed class UiRoot : XObj
    {
        /// <summary>
        /// Built on the first Add or Update; ResetInstance clears it so the next such call builds a
        /// new root.
        /// </summary>
        static UiRoot _instance;

        readonly Camera _camera;
        /// <summary>
        /// Rect transforms with their depths, kept in ascending depth; each entry's list index is
        /// the sibling index it was given.
        /// </summary>
        readonly System.Collections.Generic.List<Pair<RectTransform, int>> _zList = new System.Collections.Generic.List<Pair<RectTransform, int>>();

        UiRoot() : base(
            //W                           H
            true, U.FromReal(Screen.width), U.FromReal(Screen.height),
            //P                      L
            0, 0, 0, 0, Layout.Block, Anchor.Middle,
            //Xc Yc Sx Sy  A  O  Z
            0, 0, 1, 1, 0, 1, 0,  Anchor.Middle,
            //Id
            "[Root]", true
        )
        {
            _camera = Camera.main;

            // Construction throws when no camera has the MainCamera tag, so Add and Update throw
            // too until one exists.
            if (_camera == null)
                throw new InvalidOperationException("No main camera found; Make sure there is one camera with tag 'Main Camera'");

            _camera.clearFlags = CameraClearFlags.SolidColor;
            _camera.backgroundColor = new Color32(0, 15, 42, 255);
            _camera.orthographic = true;
            // Half the screen height makes one world unit one pixel: at 1080 pixels high the size
            // is 540 and the view spans 1080 units.
            _camera.orthographicSize = Screen.height >> 1;

            _camera.transform.position = new Vector3(0f, 0f, -1000f);

            AddToTree();

            _root = this;
        }

        public static void Add(XObj child)
        {
            if (_instance == null)
                _instance = new UiRoot();

            ((XObj) _instance).Add(child);
        }

        public static void ResetInstance()
        {
            _instance = null;
        }

        /// <summary>
        /// Operation 0 inserts rt under the root by depth, 1 moves it to a new depth and 2 removes
        /// and unparents it; any other value does nothing.
        /// </summary>
        public void UpdateZ(RectTransform rt,int operation, int value)
        {
            if (operation == 0)
            {
                // Insert after every entry with a lower depth, before those of the same depth:
                // depths 1,2,2,5 and new 2 give index 1. The visibility pass makes siblings from
                // the last to the first, so the siblings of one pass keep their tree order.
                int index = 0;
                for (int i = 0; i < _zList.Count; i++)
                {
                    if (_zList[i].Second < value)
                        index++;
                }

                _zList.Insert(index, new Pair<RectTransform,int>(rt,value));
                rt.SetParent(Transform);
                rt.SetSiblingIndex(index);
            } 
            else if (operation == 1)
            {
                int index = _zList.FindIndex((p) => p.First == rt);
                if (index < 0)
                    throw new InvalidOperationException("Rect transform not found!");

                // A move removes the entry, counts the remaining entries with a lower depth and
                // reinserts it there. With depths 1,3,4 and rt at 3 moved to 5, the list left is
                // 1,4, which gives index 2, the end.
                Pair<RectTransform, int> pair = _zList[index];
                pair.Second = value;
                _zList.RemoveAt(index);

                int z = 0;
                for(int i = 0; i < _zList.Count; i++)
                {
                    if (_zList[i].Second < value)
                        z++;
                }

                _zList.Insert(z, pair);
                rt.SetSiblingIndex(z);
            }
            else if (operation == 2)
            {
                int index = _zList.FindIndex((p) => p.First == rt);
                // Both move and remove throw when rt was never inserted.
                if (index < 0)
                    throw new InvalidOperationException("Rect transform not found!");

                _zList.RemoveAt(index);

                rt.SetParent(null);
            }
        }
        
        public static void Update()
        {
            if (_instance == null)
                _instance = new UiRoot();

            _instance.UpdateLayout();
        }
  
        /// <summary>
        /// Visibility runs first. Each axis then resolves sizes before positions, width and X and
        /// then height and Y, and the result is applied starting from the identity matrix.
        /// </summary>
        void UpdateLayout()
        {
            UpdateVisibility();

            ProcessWidth(Width);
            ProcessX();
            ProcessHeight(Height);
            ProcessY();

            ApplyProcessing(Mx.Identity);

        }
    
        protected override void MakeComponents(GameObject gameObject) {
            
            Canvas cv = gameObject.AddComponent<Canvas>();
            cv.renderMode  = RenderMode.ScreenSpaceCamera;
            cv.worldCamera = _camera;
            cv.planeDistance = 50.0f;
            // Camera mode ties the canvas to _camera, which the constructor body sets;
            // planeDistance 50 puts the canvas 50 units in front of that camera.
            cv.sortingOrder = 2;

            CanvasScaler cs = gameObject.AddComponent<CanvasScaler>();
            cs.referencePixelsPerUnit = 1.0f;

            gameObject.AddComponent<SRayCaster>();
        }

        class SRayCaster : GraphicRaycaster
        {
            public override void Raycast(PointerEventData eventData, System.Collections.Generic.List<RaycastResult> resultAppendList) {
                
                base.Raycast(eventData, resultAppendList);

                // Walks backwards so RemoveAt does not shift entries not yet checked; a hit stays
                // only if its object has a Button or an XScroll.MouseHandler.
                for(int i = resultAppendList.Count-1; i >= 0; i--)
                {
                    if (resultAppendList[i].gameObject.GetComponent<Button>() == null) {
                        if (resultAppendList[i].gameObject.GetComponent<XScroll.MouseHandler>() == null)
                            resultAppendList.RemoveAt(i);
                    }
                }
            }
        }

    }
}
