/*
 * Keeps a tree of layout nodes and, for each node that becomes active and needs one, a Unity
 * GameObject with a RectTransform that mirrors the node. Each node sorts its children by layout
 * mode. Block children are sized against the padded inner box and placed by this node's alignment.
 * Fixed children are sized against the full box and placed by their own anchor plus X/Y.
 * UpdateVisibility has to run first: it sets the active flags that the layout passes read, and its
 * Make step creates the Transform that ApplyProcessing writes to. Then come
 * ProcessWidth/ProcessHeight (sizes, top-down), ProcessX/ProcessY (centre offsets) and
 * ApplyProcessing, which composes matrices and writes only the transform values that changed.
 */
using System;
using System.Collections.Generic;
using ui.q.helpers;
using ui.q.types;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using utils.lang;
using Object = UnityEngine.Object;

namespace ui.x.raw
{
    public class XObj
    {
        /// <summary>
        /// Used as the name of the GameObject that Make creates.
        /// </summary>
        public string Id;
        /// <summary>
        /// Children whose layout is not Block; each is sized against this node's full real size,
        /// ignoring padding, and positioned by its own anchor and X/Y.
        /// </summary>
        protected readonly FList _fixedChildren = new FList();
        /// <summary>
        /// Block-layout children; every active one on an axis gets the same offset from this node's
        /// alignment, so they overlap rather than stack.
        /// </summary>
        protected readonly FList _blockChildren = new FList();
        /// <summary>
        /// Copied from the parent in AddToTree and used for every UpdateZ call; the node that
        /// equals its own _root never registers a Z.
        /// </summary>
        protected UiRoot _root;
        private XObj _parent;
        /// <summary>
        /// Set by the first Add and not cleared by any code here, even after children are unlinked;
        /// lets leaves skip the child loops.
        /// </summary>
        protected bool _hasChildren;
        /// <summary>
        /// True while the node counts as live; changed only in UpdateVisibility, which calls Make
        /// or Unmake on each flip.
        /// </summary>
        private bool _active;
        /// <summary>
        /// Mirrors the show prop through the subscription made in the constructor; a change takes
        /// effect on the next UpdateVisibility.
        /// </summary>
        private bool _mShow;
        /// <summary>
        /// Set by AddToTree; a node that never goes through it can never become active.
        /// </summary>
        private bool _inTree;
        private bool _mDestroyed;
        private List<IDynamicNode> _dynamicNodes;
        /// <summary>
        /// Decides which of the parent's two child lists this node goes into.
        /// </summary>
        public readonly bool Block;
        public readonly U Width;
        public readonly U Height;
        /// <summary>
        /// Alignment places this node's block children; anchor places this node inside its parent
        /// when it is a fixed child.
        /// </summary>
        public readonly Anchor _alignment;
        public readonly Anchor _anchor;
        /// <summary>
        /// Offset from the anchored edge; for right and bottom anchors it is subtracted, so a
        /// positive value always moves inward.
        /// </summary>
        public double X;
        public double Y;
        public double ScaleX;
        public double ScaleY;
        public double Angle;
        public double Opacity;
        /// <summary>
        /// Relative to the parent's real Z unless above 100, when it is used as is: parent 5 with Z
        /// 3 gives 8, Z 150 gives 150.
        /// </summary>
        public int Z;
        /// <summary>
        /// Last Z sent to the root, kept so a live node calls UpdateZ only when its real Z changes.
        /// </summary>
        private int _realZ;
        private int _realZCache;
        protected double _padL;
        protected double _padR;
        protected double _padT;
        protected double _padB;
        /// <summary>
        /// Computed size and centre offset from the parent's centre, in layout units before
        /// Ui._scale; the top edge sits at -_realH/2, so Y grows downward here.
        /// </summary>
        protected double _realW;
        protected double _realH;
        protected double _realX;
        protected double _realY;
        /// <summary>
        /// Product of Opacity down the chain from the root, refreshed in UpdateVisibility.
        /// </summary>
        protected double _realOpacity = 1;
        /// <summary>
        /// Size modes taken once from U in the constructor so the layout passes branch on plain
        /// flags.
        /// </summary>
        protected readonly bool WidthContent;
        protected readonly bool WidthNumeric;
        protected readonly bool WidthParent;
        protected readonly bool WidthDefault;
        protected readonly bool HeightContent;
        protected readonly bool HeightNumeric;
        protected readonly bool HeightParent;
        protected readonly bool HeightDefault;
        private readonly bool _alignmentLeft;
        private readonly bool _alignmentRight;
        private readonly bool _anchorLeft;
        private readonly bool _anchorRight;
        private readonly bool _alignmentTop;
        private readonly bool _alignmentBottom;
        private readonly bool _anchorTop;
        private readonly bool _anchorBottom;
        /// <summary>
        /// Local matrix built from real position, scale and angle; the world matrix is the local
        /// one combined with the parent's world matrix.
        /// </summary>
        private readonly Mx _localMx = new Mx();
        private readonly Mx _worldMx = new Mx();
        /// <summary>
        /// Last values written to the Transform; only x and y are compared, so z never triggers a
        /// write.
        /// </summary>
        private Vector3 _localPosCache = new Vector3(0, 0, 0);
        private Vector3 _localScaleCache = new Vector3(0, 0, 1f);
        /// <summary>
        /// Compared with the world angle before localEulerAngles is written; Make resets it to 0.
        /// </summary>
        private double _lastAngle;
        /// <summary>
        /// -1 never equals a computed size, so the first ApplyProcessing always writes sizeDelta;
        /// Make resets these to -1 when a Unity object is created.
        /// </summary>
        private double _lastRealW = -1;
        private double _lastRealH = -1;
        /// <summary>
        /// These exist only between Make and Unmake, and only when _needUnityObject is set.
        /// </summary>
        private GameObject _gameObject;
        protected RectTransform Transform;
        /// <summary>
        /// When false the node is only a layout container: it still goes active and inactive but
        /// owns no GameObject.
        /// </summary>
        private readonly bool _needUnityObject;
        public XObj XDelegate;
        /// <summary>
        /// Inherited from the parent in AddToTree unless already set; SetMask overwrites it through
        /// the whole subtree.
        /// </summary>
        protected XMask _mask;

        public XObj(
            Prop<bool> show,
            U width,
            U height,
            double padL,
            double padR,
            double padT,
            double padB,
            Layout layout,
            Anchor anchor,
            double x,
            double y,
            double scaleX,
            double scaleY,
            double angle,
            double opacity,
            int z,
            Anchor alignment,
            string id, 
            bool needUnityObject
        )
        {
            Width = width;
            Height = height;
            _padL = padL;
            _padR = padR;
            _padT = padT;
            _padB = padB;
            Block = layout == Layout.Block;
            _anchor = anchor;
            _alignment = alignment;
            X = x;
            Y = y;
            ScaleX = scaleX;
            ScaleY = scaleY;
            Angle = angle;
            Opacity = opacity;
            Z = z;
            Id = id;
            _needUnityObject = needUnityObject;

            // Reads the current value before subscribing, so _mShow is correct before the first
            // change arrives.
            _mShow = show.Get();
            show.MapAction(v => { _mShow = v; });

            // ProcessWidth and ProcessHeight test these in the order content, parent, numeric,
            // default, and the first true flag wins.
            WidthContent = width.IsContent();
            WidthParent = width.IsParent();
            WidthDefault = width.IsDefault();
            WidthNumeric = width.IsNumeric();

            HeightContent = height.IsContent();
            HeightParent = height.IsParent();
            HeightDefault = height.IsDefault();
            HeightNumeric = height.IsNumeric();
            
            _alignmentLeft = _alignment.IsLeft();
            _alignmentRight = _alignment.IsRight();
            _anchorLeft = _anchor.IsLeft();
            _anchorRight = _anchor.IsRight();
            
            _alignmentTop = _alignment.IsTop();
            _alignmentBottom = _alignment.IsBottom();
            _anchorTop = _anchor.IsTop();
            _anchorBottom = _anchor.IsBottom();
        }

        /// <summary>
        /// Links the child and runs AddToTree on it, which passes down _root and _mask and marks
        /// the whole subtree as in the tree.
        /// </summary>
        public void Add(XObj child)
        {
            system.Assert.True(!_mDestroyed && !child._mDestroyed, "Object is destroyed");
            if (_mDestroyed)
                return;

            _hasChildren = true;
            if (child.Block)
                _blockChildren.Add(child);
            else
                _fixedChildren.Add(child);
            child._parent = this;
            // AddToTree recurses, so when a prebuilt subtree is attached later its nodes pick up
            // the current _root and _mask.
            child.AddToTree();
        }

        /// <summary>
        /// Records the node so that Destroy can destroy it along with this object; the list is
        /// created on first use.
        /// </summary>
        public void Add(IDynamicNode node)
        {
            node.AttachToParent(this);
            if (_dynamicNodes == null)
                _dynamicNodes = new List<IDynamicNode>();
            _dynamicNodes.Add(node);
        }

        protected void AddToTree()
        {
            _inTree = true;
            if (_parent != null)
            {
                _root = _parent._root;
                // A mask already set on this node takes precedence over the parent's.
                _mask = _mask ?? _parent._mask;
            }

            for (int i = 0; i < _fixedChildren.Count; ++i)
            {
                var child = _fixedChildren[i];
                child.AddToTree();
            }

            for (int i = 0; i < _blockChildren.Count; ++i)
            {
                var child = _blockChildren[i];
                child.AddToTree();
            }
        }

        /// <summary>
        /// Only marks the subtree as destroyed. The Unity objects are released and the nodes are
        /// unlinked from their parents on the next UpdateVisibility pass; children already
        /// destroyed and waiting for that pass are passed over.
        /// </summary>
        public void Destroy()
        {
            system.Assert.True(!_mDestroyed, "Object is destroyed");
            if (_mDestroyed)
                return;

            _mDestroyed = true;
            // Dynamic nodes are destroyed first, then block children, then fixed children.
            if (_dynamicNodes != null)
            {
                foreach (var node in _dynamicNodes)
                {
                    node.Destroy();
                }
            }

            for (int i = 0; i < _blockChildren.Count; ++i)
            {
                var child = _blockChildren[i];
                // The check keeps the child's own assertion from firing for a child that is
                // already marked.
                if (!child._mDestroyed)
                    child.Destroy();
            }

            for (int i = 0; i < _fixedChildren.Count; ++i)
            {
                var child = _fixedChildren[i];
                if (!child._mDestroyed)
                    child.Destroy();
            }
        }

        /// <summary>
        /// Parents are updated before their children, so a child's test of _parent._active sees
        /// this pass's value. The same applies to _realZ and _realOpacity. A hidden or destroyed
        /// node therefore deactivates its whole subtree in one pass, top-down.
        /// </summary>
        protected void UpdateVisibility()
        {
            bool cactive = (_parent == null || _parent._active) && _inTree && _mShow && !_mDestroyed;
            if (_parent != null)
            {
                _realZ = Z>100 ? Z : _parent._realZ + Z;
                _realOpacity = _parent._realOpacity * Opacity;
            }

            // Make runs on becoming active and Unmake on becoming inactive; a destroyed node is
            // unmade here before it unlinks itself below.
            if (_active != cactive)
            {
                if (cactive)
                    Make();
                else
                    Unmake();
                _active = cactive;
            }
            else if(_active)
            {
                // A node that stays live re-sends its Z only when it differs from the cached
                // value; Make, this call and Unmake pass different second arguments to UpdateZ.
                if (_needUnityObject && _root != this && _realZ != _realZCache)
                    _root.UpdateZ(Transform, 1, _realZ);
            }

            // The node removes itself from the parent's list during the parent's loop; this is
            // sound because the parent walks its lists backwards.
            if (_mDestroyed && _parent != null)
            {
                if (Block)
                    _parent._blockChildren.Remove(this);
                else
                    _parent._fixedChildren.Remove(this);
            }

            // The Z cache is updated and BeforeRender is called only for live nodes.
            if (_active)
            {
                _realZCache = _realZ;
                BeforeRender();
            }
            
            if (!_hasChildren)
                return;

            // Backward iteration means a child that removes itself at index i does not shift the
            // children still to be visited.
            for (int i = _blockChildren.Count - 1; i >= 0; --i)
            {
                var child = _blockChildren.Items[i];
                child.UpdateVisibility();
            }
            
            for (int i = _fixedChildren.Count - 1; i >= 0; --i)
            {
                var child = _fixedChildren.Items[i];
                child.UpdateVisibility();
            }
        }

        /// <summary>
        /// Hook that subclasses can override; it runs each UpdateVisibility pass while the node is
        /// active.
        /// </summary>
        protected virtual void BeforeRender()
        {
        }
        
        /// <summary>
        /// Hook that Unmake calls before the GameObject is destroyed, and only for nodes with
        /// _needUnityObject.
        /// </summary>
        protected virtual void OnDestroy()
        {
        }
        
        /// <summary>
        /// Creates the GameObject and lets subclasses add components, then registers Z with the
        /// root. It resets every transform cache so the next ApplyProcessing writes position, scale
        /// and size.
        /// </summary>
        private void Make()
        {
            if (_needUnityObject)
            {
                _gameObject = new GameObject(Id);
                Transform = _gameObject.AddComponent<RectTransform>();
                MakeComponents(_gameObject);

                if (_root != this)
                {
                    _root.UpdateZ(Transform, 0, _realZ);
                    _realZCache = _realZ;
                }
                _lastAngle = 0;
                _localPosCache = new Vector3(0, 0, 0);
                _localScaleCache = new Vector3(0, 0, 1f);
                _lastRealW = -1;
                _lastRealH = -1;
            }
        }

        /// <summary>
        /// Object.Destroy takes effect at the end of the frame; the _gameObject and Transform
        /// fields keep their references.
        /// </summary>
        private void Unmake()
        {
            if (_needUnityObject)
            {
                OnDestroy();
                if (_root != this)
                    _root.UpdateZ(Transform, 2, 0);
                Object.Destroy(_gameObject);
            }
        }

        /// <summary>
        /// Visits the ancestors nearest first, up to the top; this node itself is not visited.
        /// </summary>
        protected void WalkHierarchy(Action<XObj> handler)
        {
            for (XObj i = _parent; i != null; i = i._parent)
            {
                handler.Invoke(i);
            }
        }

        /// <summary>
        /// Size used when the width mode is the default one; subclasses override these to supply an
        /// intrinsic size.
        /// </summary>
        protected virtual double DefaultWidth()
        {
            return 0;
        }

        protected virtual double DefaultHeight()
        {
            return 0;
        }

        /// <summary>
        /// Sets _realW for this node and, top-down, for its active children, then returns it. For
        /// content width it measures non-parent block children with 0 and takes the maximum. It
        /// adds padding and then passes that inner width to parent-width children. Example: padding
        /// 10/10 with children 40 and 60 gives 80, and a parent-width child gets 60. Inactive
        /// children are skipped and keep their old size.
        /// </summary>
        protected virtual double ProcessWidth(double parentWidth)
        {
            if (WidthContent)
            {
                double contentWidth = 0;
                if (_hasChildren)
                {
                    for (int i = 0; i < _blockChildren.Count; ++i)
                    {
                        var child = _blockChildren[i];
                        if(!child._active || child.Width.IsParent())
                            continue;
                        // The argument only matters for parent-width children, and those are
                        // excluded from this measuring loop.
                        var childWidth = child.ProcessWidth(0);
                        contentWidth = childWidth > contentWidth ? childWidth : contentWidth;
                    }    
                }
                
                _realW = contentWidth + _padL + _padR;
                if (_hasChildren)
                {
                    for (int i = 0; i < _blockChildren.Count; ++i)
                    {
                        var child = _blockChildren[i];
                        if (child._active && child.Width.IsParent())
                        {
                            child.ProcessWidth(contentWidth);
                        }
                    }       
                }
            }
            else if (WidthParent)
            {
                // Example: parentWidth 200 with padding 10/10 gives this node 200 and each active
                // block child 180.
                _realW = parentWidth;
                if (_hasChildren)
                {
                    for (int i = 0; i < _blockChildren.Count; ++i)
                    {
                        var child = _blockChildren[i];
                        if(child._active)
                            child.ProcessWidth(_realW - _padL - _padR);
                    }
                }
            }
            else if (WidthNumeric)
            {
                // Width converts from U to its numeric value here.
                _realW = Width;
                if (_hasChildren)
                {
                    for (int i = 0; i < _blockChildren.Count; ++i)
                    {
                        var child = _blockChildren[i];
                        if(child._active)
                            child.ProcessWidth(_realW - _padL - _padR);
                    }
                }
            }
            else if (WidthDefault)
            {
                _realW = DefaultWidth();
                if (_hasChildren)
                {
                    for (int i = 0; i < _blockChildren.Count; ++i)
                    {
                        var child = _blockChildren[i];
                        if(child._active)
                            child.ProcessWidth(_realW - _padL - _padR);
                    }
                }
            }

            // Fixed children get the full width without padding in every mode.
            if (_hasChildren)
            {
                for (int i = 0; i < _fixedChildren.Count; ++i)
                {
                    var child = _fixedChildren[i];
                    if(child._active)
                        child.ProcessWidth(_realW);
                }
            }
            return _realW;
        }

        /// <summary>
        /// Same scheme as ProcessWidth, applied to height and top/bottom padding.
        /// </summary>
        protected virtual double ProcessHeight(double parentHeight)
        {
            if (HeightContent)
            {
                double contentHeight = 0;
                if (_hasChildren)
                {
                    for (int i = 0; i < _blockChildren.Count; ++i)
                    {
                        var child = _blockChildren[i];
                        if(!child._active || child.Height.IsParent())
                            continue;
                        var childHeight = child.ProcessHeight(0);
                        contentHeight = childHeight > contentHeight ? childHeight : contentHeight;
                    }    
                }
                
                _realH = contentHeight + _padT + _padB;
                if (_hasChildren)
                {
                    for (int i = 0; i < _blockChildren.Count; ++i)
                    {
                        var child = _blockChildren[i];
                        if (child._active && child.Height.IsParent())
                        {
                            child.ProcessHeight(contentHeight);
                        }
                    }       
                }
            }
            else if (HeightParent)
            {
                _realH = parentHeight;
                if (_hasChildren)
                {
                    for (int i = 0; i < _blockChildren.Count; ++i)
                    {
                        var child = _blockChildren[i];
                        if(child._active)
                            child.ProcessHeight(_realH - _padT - _padB);
                    }
                }
            }
            else if (HeightNumeric)
            {
                _realH = Height;
                if (_hasChildren)
                {
                    for (int i = 0; i < _blockChildren.Count; ++i)
                    {
                        var child = _blockChildren[i];
                        if(child._active)
                            child.ProcessHeight(_realH - _padT - _padB);
                    }
                }
            }
            else if (HeightDefault)
            {
                _realH = DefaultHeight();
                if (_hasChildren)
                {
                    for (int i = 0; i < _blockChildren.Count; ++i)
                    {
                        var child = _blockChildren[i];
                        if(child._active)
                            child.ProcessHeight(_realH - _padT - _padB);
                    }
                }
            }

            if (_hasChildren)
            {
                for (int i = 0; i < _fixedChildren.Count; ++i)
                {
                    var child = _fixedChildren[i];
                    if(child._active)
                        child.ProcessHeight(_realH);
                }
            }
            return _realH;
        }

        /// <summary>
        /// Places the block children by alignment. For left alignment each child's left edge sits
        /// on the inner left edge: _realW 100, padL 10 and child width 30 give -40 + 15 = -25.
        /// Centred children sit at the middle of the padded box.
        /// </summary>
        protected virtual void ProcessX()
        {
            int bc = _blockChildren.Count;
            if (_alignmentLeft)
            {
                var lb = -_realW/2 + _padL;
                for (int i = 0; i < bc; ++i)
                {
                    var ch = _blockChildren[i];
                    if(ch._active)
                        ch._realX = lb + ch._realW/2;
                }
            }
            else if (_alignmentRight)
            {
                var lb = _realW/2 - _padR;
                for (int i = 0; i < bc; ++i)
                {
                    var ch = _blockChildren[i];
                    if(ch._active)
                        ch._realX = lb - ch._realW/2;
                }
            }
            else
            {
                var cx = (_padL - _padR)/2;
                for (int i = 0; i < bc; ++i)
                {
                    var ch = _blockChildren[i];
                    if(ch._active)
                        ch._realX = cx;
                }
            }
            
            // Only children that have children recurse; leaves have nothing to place.
            for(int i = 0; i < bc; ++i)
            {
                var child = _blockChildren[i];
                if(child._hasChildren)
                    child.ProcessX();
            }

            int fc = _fixedChildren.Count;
            for(int i = 0; i < fc; ++i)
            {
                var child = _fixedChildren.Items[i];
                if(!child._active) continue;
                
                // Example: parent width 100, child width 20 and X 5 give -50 + 10 + 5 = -35 for a
                // left anchor and 50 - 10 - 5 = 35 for a right anchor.
                if (child._anchorLeft)
                {
                    child._realX = -_realW/2 + child._realW/2 + child.X;
                }
                else if (child._anchorRight)
                {
                    child._realX =  _realW/2 - child._realW/2 - child.X;
                }
                else
                    child._realX = child.X;
                
                if(child._hasChildren)
                    child.ProcessX();
            }
        }
        
        /// <summary>
        /// Mirrors ProcessX; top alignment starts at -_realH/2 + _padT because Y grows downward in
        /// layout space.
        /// </summary>
        protected virtual void ProcessY()
        {
            if (_alignmentTop)
            {
                var lb = -_realH/2 + _padT;
                for (int i = 0; i < _blockChildren.Count; ++i)
                {
                    var ch = _blockChildren[i];
                    if(ch._active)
                        ch._realY = lb + ch._realH/2;
                }
            }
            else if (_alignmentBottom)
            {
                var lb = _realH/2 - _padB;
                for (int i = 0; i < _blockChildren.Count; ++i)
                {
                    var ch = _blockChildren[i];
                    if(ch._active)
                        ch._realY = lb - ch._realH/2;
                }
            }
            else
            {
                var cy = (_padT - _padB)/2;
                for (int i = 0; i < _blockChildren.Count; ++i)
                {
                    var ch = _blockChildren[i];
                    if(ch._active)
                        ch._realY = cy;
                }
            }
            
            for(int i = 0; i < _blockChildren.Count; ++i)
            {
                var child = _blockChildren[i];
                if(child._hasChildren)
                    child.ProcessY();
            }
            for(int i = 0; i < _fixedChildren.Count; ++i)
            {
                var child = _fixedChildren[i];
                if(!child._active) continue;
                
                if (child._anchorTop)
                {
                    child._realY = -_realH/2 + child._realH/2 + child.Y;
                }
                else if (child._anchorBottom)
                {
                    child._realY = _realH/2 - child._realH/2 - child.Y;
                }
                else
                    child._realY = child.Y;
                
                if(child._hasChildren)
                    child.ProcessY();
            }
        }

        /// <summary>
        /// These helpers let subclasses read and set members of other XObj instances, which C#
        /// protected access does not allow through an XObj-typed reference.
        /// </summary>
        protected double RealW(XObj obj)
        {
            return obj._realW;
        }
        
        protected double RealH(XObj obj)
        {
            return obj._realH;
        }
        
        protected void RealX(XObj child, double value)
        {
            child._realX = value;
        }
        
        protected void RealY(XObj child, double value)
        {
            child._realY = value;
        }

        protected bool Active(XObj obj)
        {
            return obj._active;
        }

        protected double ProcessWidthFor(XObj obj, double value)
        {
            return obj.ProcessWidth(value);
        }

        protected void ProcessXFor(XObj obj)
        {
            obj.ProcessX();
        }
        
        protected double ProcessHeightFor(XObj obj, double value)
        {
            return obj.ProcessHeight(value);
        }
        
        protected void ProcessYFor(XObj obj)
        {
            obj.ProcessY();
        }

        /// <summary>
        /// Builds the world matrix, then recurses into active children before writing its own
        /// Transform. Position and sizeDelta are multiplied by Ui._scale. Each value is written
        /// only when it differs from the cache.
        /// </summary>
        protected void ApplyProcessing(Mx world)
        {
            _localMx.Of(_realX, _realY, ScaleX, ScaleY, Angle);
            _localMx.MulTo(world, _worldMx);

            if (_hasChildren)
            {
                for (int i = 0; i < _blockChildren.Count; ++i)
                {
                    var child = _blockChildren.Items[i];
                    if(child._active)
                        child.ApplyProcessing(_worldMx);
                }
                for (int i = 0; i < _fixedChildren.Count; ++i)
                {
                    var child = _fixedChildren.Items[i];
                    if(child._active)
                        child.ApplyProcessing(_worldMx);
                }
            }

            if (_needUnityObject)
            {
                // Compares x and y only; z is left as it is.
                var pos = _worldMx.GetPosCached(ui.resolution.Ui._scale);
                if (_localPosCache.x != pos.x || _localPosCache.y != pos.y)
                {
                    Transform.localPosition = pos;
                    _localPosCache.x = pos.x;
                    _localPosCache.y = pos.y;
                }
				
                var scale = _worldMx.GetScale();
                if (_localScaleCache.x != scale.x || _localScaleCache.y != scale.y)
                {
                    Transform.localScale = scale;
                    _localScaleCache.x = scale.x;
                    _localScaleCache.y = scale.y;
                }
			
                var angle = _worldMx.GetAngle();
                if (angle != _lastAngle)
                    Transform.localEulerAngles = new Vector3(0, 0, (float) _worldMx.GetAngle());
                
                // The -1 set by Make forces this write the first time after creation.
                if (_realW != _lastRealW || _realH != _lastRealH)
                {
                    Transform.sizeDelta = 
                        new Vector2((float) (_realW * ui.resolution.Ui._scale), (float) (_realH * ui.resolution.Ui._scale));
                    _lastRealW = _realW;
                    _lastRealH = _realH;
                }
            }
        }

        /// <summary>
        /// Allows builder syntax such as node[a, b, c]; it adds each node and returns this for
        /// chaining.
        /// </summary>
        public XObj this[params XObj[] nodes]
        {
            get
            {
                foreach (var node in nodes)
                    Add(node);
                return this;
            }
        }
        
        public XObj this[IDynamicNode node]
        {
            get
            {
                Add(node);
                return this;
            }
        }
        
        public XObj Add(params XObj[] nodes)
        {
            foreach (var node in nodes)
                Add(node);
            return this;
        }

        protected virtual void MakeComponents(GameObject gameObject)
        {
            
        }

        /// <summary>
        /// Read from the world matrix, so the values are only current after ApplyProcessing; Y is
        /// negated.
        /// </summary>
        public double ScreenX => _worldMx.GetPos()[0];
        public double ScreenY => -_worldMx.GetPos()[1];

        /// <summary>
        /// Unlike AddToTree, this replaces any mask already set on the nodes of the subtree.
        /// </summary>
        public void SetMask(XMask mask)
        {
            _mask = mask;
            for (int i = 0; i < _blockChildren.Count; ++i)
            {
                var child = _blockChildren[i];
                child.SetMask(mask);
            }
            for (int i = 0; i < _fixedChildren.Count; ++i)
            {
                var child = _fixedChildren[i];
                child.SetMask(mask);
            }
        }

    }
}
