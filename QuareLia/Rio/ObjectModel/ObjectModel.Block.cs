/*
 * Models one node of a tree of blocks and parameter blocks. AddChild, InsertChild, RemoveChild and
 * the moves built on them keep ParentBlock, RootBlock, the two child lists and, unless the block
 * is built for reports, a WinForms TreeNode in step. Id, Name and the other texts live in Content
 * objects, whose change handlers mirror the name into the tree node and rewrite reference paths
 * when an Id changes. LoadXml builds a subtree from an element, and GetXml writes the same shape
 * back, filtered by version and by export marks. For evaluation, LinkReferences must run first to
 * resolve references and fill each parameter's Callers; ExecVB then collects dependents with
 * TraceFormula, orders them with SortFormula and passes them to Utilities.RunFormula, with
 * problems gathered per block in ErrorWarnings.
 */
using QuareLia.Arithmetic;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.Rio.ObjectModel
{
    public partial class Block : ICloneable, IDisposable, IXmlProvider, IErrorWarningProvider
    {
        #region === [Prop] : ErrorWarnings ============================================================================

        /// <summary>
        /// Per-block list of load and link problems. GetErrors gathers these from the whole
        /// subtree, ClearErrors empties them recursively, and the copy constructor gives the copy a
        /// cloned list rather than sharing this one.
        /// </summary>
        public List<QuareLia.DataManager.ErrorWarning> ErrorWarnings
        {
            get;
            set;
        }
        #endregion

        #region === [Prop] : SupportedVersion ==================================================================

        /// <summary>
        /// Compared with the target version in GetXml: a child parameter or block is written only
        /// when its SupportedVersion is at or below the export version in the enum's order. The
        /// constructor argument sets it, Universal by default.
        /// </summary>
        public XRioVersions SupportedVersion
        {
            get;
            set;
        }
        #endregion

        #region === [Prop] : SelectedParameter ==================================================================

        /// <summary>
        /// Последний выбранный параметр ( используется для автоматического выбора параметра ).
        /// </summary>
        public int SelectedParameter
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Marks this block and every ancestor up to the root. A GetXml call with userSelection
        /// true filters each level of child blocks by this mark, so without the ancestors the walk
        /// would stop at the first unmarked level above this block. Nothing in this class clears
        /// the mark again.
        /// </summary>
        public void SelectForExport()
        {
            UserSelectedForExport = true;
            var ancestor = this.ParentBlock;
            while (ancestor != null)
            {
                ancestor.UserSelectedForExport = true;
                ancestor = ancestor.ParentBlock;
            }
        }

        /// <summary>
        /// Read on child blocks by GetXml when userSelection is true; child parameters are written
        /// without looking at it.
        /// </summary>
        protected bool UserSelectedForExport
        {
            get;
            set;
        }

        #region --- Tree ---
        #region === [Prop] : IndexInParrent ==================================================================

        public virtual int IndexInParrent
        {
            get
            {
                // A linear search of the parent's ChildBlocks, so -1 comes back both for a root
                // block and for a block that is not in that list. PreviousBlock and NextBlock call
                // this more than once per access, and each call is a fresh search.
                if (ParentBlock != null)
                    return ParentBlock.ChildBlocks.IndexOf(this);
                return -1;
            }
        }
        #endregion

        #region === [Prop] : PreviousBlock ==================================================================

        public virtual Block PreviousBlock
        {
            get
            {
                // Example: with siblings at indices 0, 1 and 2, the block at 1 returns the one at
                // 0, and the block at 0 gets null because the index must be above zero.
                if (ParentBlock != null && IndexInParrent > 0)
                    return ParentBlock.ChildBlocks[IndexInParrent - 1];
                else
                    return null;
            }
        }
        #endregion

        #region === [Prop] : NextBlock ==================================================================

        public virtual Block NextBlock
        {
            get
            {
                // Example: with three siblings, the block at index 2 computes 3, which is not
                // below Count 3, so null comes back; the block at 1 gets the one at 2.
                if (ParentBlock != null && IndexInParrent + 1 < ParentBlock.ChildBlocks.Count)
                    return ParentBlock.ChildBlocks[IndexInParrent + 1];
                else
                    return null;
            }
        }
        #endregion

        #region === [Prop] : BlockType ==================================================================

        /// <summary>
        /// ブロックタイプ
        /// </summary>
        public BlockTypes BlockType
        {
            // Decides which child list a parent puts this block into (ChildParameters for
            // Parameter, ChildBlocks otherwise), which enabled icon the Enabled setter picks, and
            // whether the parameter-only steps such as the Data calls run.
            get;
            set;
        }
        #endregion

        #region === [Prop] : ParentBlock ==================================================================

        /// <summary>
        /// Get/Set ParentBlock.
        /// </summary>
        public Block ParentBlock
        {
            // Set by SetParrentAndRoot when a child is attached and reset to null by RemoveChild.
            // While it is null, Remove, MoveUp, MoveDown, InsertBeforeSelf and ReplaceWith do
            // nothing.
            get;
            set;
        }
        #endregion

        #region === [Prop] : ChildBlocks ==================================================================

        /// <summary>
        /// Get/Set ChildBlocks.
        /// </summary>
        public List<Block> ChildBlocks
        {
            // Holds the non-parameter children in the same order as the nodes of TN.Nodes when the
            // block is not for reports; InsertChild relies on that by using one index for both
            // collections.
            get;
            set;
        }
        #endregion

        #region === [Prop] : ChildParameters ==================================================================

        /// <summary>
        /// Get/Set ChildParameters.
        /// </summary>
        public List<ParameterBlock> ChildParameters
        {
            // Parameter children are kept apart from ChildBlocks, and AddChild and InsertChild do
            // not add their tree nodes; SetParametersVisible is what puts those nodes into the
            // tree.
            get;
            set;
        }
        #endregion

        #region === [Prop] : RootBlock ==================================================================

        /// <summary>
        /// Get/Set RootBlock.
        /// </summary>
        public Block RootBlock
        {
            // Starts as the block itself; SetRootBlock copies the new parent's root into a subtree
            // that is being attached. Reference linking and the Id handler search from here, so
            // they cover only the tree this value points at.
            get;
            set;
        }
        #endregion

        #endregion

        #region === [Prop] TN ==================================================================

        /// <summary>
        /// Tree node that shows this block; null for report blocks.
        /// </summary>
        public System.Windows.Forms.TreeNode TN
        {
            get;
            set;
        }
        #endregion

        #region === [Prop] TagName ==================================================================

        /// <summary>
        /// The element name GetXml writes and the name LoadXml requires on the element it reads; a
        /// mismatch loads nothing and leaves only an "Invalid element" warning.
        /// </summary>
        public string TagName
        {
            get;
            set;
        }
        #endregion

        #region === [Prop] : Id ==================================================================

        public string Id
        {
            // A view over IdContent.SText. Once a constructor has hooked IdContent_ValueChanged,
            // assignments here go through that handler, which can reshape the value and rewrite
            // references across the tree, so code that must store a raw Id unhooks it first, as
            // LoadBlockId and SetNameAndID do.
            get { return IdContent.SText; }
            set { 
                IdContent.SText = value; 
            }
        }
        #endregion

        #region === [Prop] : Name ==================================================================

        public string Name
        {
            // A view over NameContent.SText; the name handler copies non-blank values into TN.Text
            // and rolls blank ones back.
            get { return NameContent.SText; }
            set { NameContent.SText = value; }
        }
        #endregion

        #region === [Prop] : Description ==================================================================

        public string Description
        {
            get { return DescriptionContent.SText; }
            set { DescriptionContent.SText = value; }
        }
        #endregion

        #region === [Prop] : BaseId ==================================================================

        public string BaseId
        {
            // Set only by the constructors; SetNameAndID falls back to it when a child's Id is
            // blank or whitespace.
            get;
            internal set;
        }
        #endregion

        #region === [Prop] : BaseName ==================================================================

        public string BaseName
        {
            // SetNameAndID builds a sibling-unique name from this value, not from the current
            // Name, when checkNameSimilarity is true.
            get;
            set;
        }
        #endregion

        #region === [Prop] : BaseDescription ==================================================================

        public string BaseDescription
        {
            get;
            set;
        }
        #endregion

        #region === [Prop] : ForeignId ==================================================================

        public string ForeignId
        {
            get { return ForeignIdContent.SText; }
            set { ForeignIdContent.SText = value; }
        }
        #endregion

        #region === [Prop] : Comment ==================================================================

        public string Comment
        {
            get { return CommentContent.SText; }
            set { CommentContent.SText = value; }
        }
        #endregion

        #region === [Prop] : IdContent ==================================================================

        public Content IdContent
        {
            // Created in the main constructor before any string property is assigned, since Id,
            // Name, Description, ForeignId and Comment read and write SText directly and would
            // throw NullReferenceException on a null Content.
            get;
            set;
        }
        #endregion

        #region === [Prop] : NameContent ==================================================================

        public Content NameContent
        {
            get;
            set;
        }
        #endregion

        #region === [Prop] : DescriptionContent ==================================================================

        public Content DescriptionContent
        {
            get;
            set;
        }
        #endregion

        #region === [Prop] : ForeignIdContent ==================================================================

        public Content ForeignIdContent
        {
            get;
            set;
        }
        #endregion

        #region === [Prop] : CommentContent ==================================================================

        public Content CommentContent
        {
            get;
            set;
        }
        #endregion

        #region === [Prop] : Enabled ==================================================================

        /// <summary>
        /// Backing field for EnabledType. Because the setter also writes Enabled and the formula
        /// text, EnabledType may only be set once EnabledFormulaContent exists.
        /// </summary>
        private EnabledTypes enabledType;
        /// <summary>
        /// Get/Set enabledType
        /// </summary>
        public EnabledTypes EnabledType
        {
            get
            {
                return enabledType;
            }
            set
            {
                enabledType = value;
                switch (enabledType)
                {
                    // A blank formula is seeded from the current flag: an enabled block gets
                    // "True" and a disabled one "False", so switching to Formula keeps the present
                    // state; a formula that is not blank stays as it is.
                    case EnabledTypes.Formula:
                        {
                            if (this.EnabledFormula.Trim() == "")
                            {
                                this.EnabledFormulaContent.SText = this.enabled ? "True" : "False";
                            }
                            break;
                        }
                    // Yes and No force the flag and clear the formula text; any other value
                    // changes only the field.
                    case EnabledTypes.Yes:          //無条件 ON
                        {
                            this.Enabled = true;
                            this.EnabledFormulaContent.SText = "";
                            break;
                        }
                    case EnabledTypes.No:           //無条件 OFF
                        {
                            this.Enabled = false;
                            this.EnabledFormulaContent.SText = "";
                            break;
                        }
                    default:
                        break;
                }
            }
        }
        #endregion

        #region === [Prop] : EnabledFormula ==================================================================

        /// <summary>
        /// Get/Set EnabledFormula.
        /// </summary>
        public string EnabledFormula
        {
            get
            {
                return EnabledFormulaContent.SText;
            }
            set
            {
                EnabledFormulaContent.SText = value;
            }
        }
        #endregion

        #region === [Prop] : HasEnabledFormula ==================================================================

        public bool HasEnabledFormula
        {
            get
            {
                // A formula of only whitespace counts as none, because the text is trimmed before
                // the test.
                return !string.IsNullOrEmpty(EnabledFormula.Trim());
            }
        }


        #endregion

        #region === [Prop] EnabledFormulaContent ==================================================================

        public Content EnabledFormulaContent
        {
            get;
            set;
        }
        #endregion

        #region === [Prop] : EnabledRefList ==================================================================

        public List<Reference> EnabledRefList
        {
            // References the enabled formula reads. LoadXml fills it from RefParam and RefEnum
            // elements, LinkReferences resolves them, and TraceFormula uses HasEnabledReference on
            // it to find blocks whose enabled state depends on a parameter.
            get; set;
        }
        #endregion

        #region === [Prop] : Enabled ==================================================================

        /// <summary>
        /// Starts false, so the constructor's first assignment of true counts as a change and sets
        /// the tree icon.
        /// </summary>
        private bool enabled;
        /// <summary>
        /// Get/Set Enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                // Only a real change touches the tree node; assigning the current value again
                // leaves the icons as they are.
                if (this.enabled != value)
                {
                    this.enabled = value;
                    // Report blocks have no TreeNode, so the icon step must be skipped for them.
                    if (!ForReport)
                    {
                        // Parameters and blocks get different enabled icons, but both kinds share
                        // one disabled icon.
                        if (this.enabled)
                        {
                            //このブロックが有効
                            if (this.BlockType == BlockTypes.Parameter)
                            {
                                this.TN.ImageIndex = (int)BlockImageTypes.ParameterEnabled;
                                this.TN.SelectedImageIndex = (int)BlockImageTypes.ParameterEnabledSelected;
                            }
                            else
                            {
                                this.TN.ImageIndex = (int)BlockImageTypes.BlockEnabled;
                                this.TN.SelectedImageIndex = (int)BlockImageTypes.BlockEnabledSelected;
                            }
                        }
                        else
                        {
                            //このブロックが無効
                            this.TN.ImageIndex = (int)BlockImageTypes.BlockDisabled;
                            this.TN.SelectedImageIndex = (int)BlockImageTypes.BlockDisabledSelected;
                        }
                    }
                }
            }
        }
        #endregion

        #region === [Prop] : ForReport ==================================================================

        public bool ForReport
        {
            // Fixed at construction. When true, no TreeNode is made and every tree step in this
            // class that tests it is skipped. Children created by LoadXml and CreateBlockByPath
            // take the parent's value.
            get;
            set;
        }
        #endregion

        #region === [Method] : ===================================================================
        #region - 初期化 -
        #region 生成／破棄
        /// <summary>
        /// Block のコンストラクタ.
        /// </summary>
        /// <param name="name">要素名</param>
        public Block(bool forReport, string name = "Block", string id = "B", 
            string description = "", string foreignId = "", string comment = "",
            string tagName = "Block", XRioVersions supportedVersion = XRioVersions.Universal)
        {

            this.SelectedParameter = 0;
            this.BaseId = id;
            this.BaseName = name;
            this.BaseDescription = "";
            this.ErrorWarnings = new List<QuareLia.DataManager.ErrorWarning>();

            // A new block is its own root until a parent attaches it and SetRootBlock replaces
            // this.
            this.RootBlock = this;
            this.ForReport = forReport;
            if (!this.ForReport)
            {
                // The node's Tag points back at the block, and the two starting icons match the
                // enabled state that EnabledType sets further down.
                this.TN = new System.Windows.Forms.TreeNode() { Tag = this };
                this.TN.ImageIndex = (int)BlockImageTypes.BlockEnabled;
                this.TN.SelectedImageIndex = (int)BlockImageTypes.BlockEnabledSelected;
            }
            // The Content objects are made before Id, Name and the rest are assigned, since those
            // properties write straight into them. The name handler is hooked before Name is set,
            // so the first name already reaches TN.Text.
            NameContent = new Content("", false);
            NameContent.ValueChanged += new EventHandler<ContentChangedEventArgs>(NameContent_ValueChanged);
            IdContent = new Content("", false);
            DescriptionContent = new Content("", false);
            ForeignIdContent = new Content("", false);
            CommentContent = new Content("", false);

            // Id is assigned while IdContent_ValueChanged is not yet hooked, so the initial Id is
            // neither validated nor used to rewrite references.
            this.Id = id;
            this.Name = name;
            this.Description = description;
            this.ForeignId = foreignId;
            this.Comment = comment;
            // BlockType and EnabledFormulaContent must exist before EnabledType is set: the Yes
            // case writes the formula text and sets Enabled true, and that setter picks the block
            // icon by BlockType.
            this.BlockType = BlockTypes.Block;
            this.EnabledFormulaContent = new Content("", true);
            this.EnabledRefList = new List<Reference>();
            this.EnabledType = EnabledTypes.Yes;
            this.ChildBlocks = new List<Block>();
            this.ChildParameters = new List<ParameterBlock>();
            this.TagName = tagName;
            this.SupportedVersion = supportedVersion;

            // Hooked last, so none of the setup assignments above runs the reference-rewriting
            // handler, which reads RootBlock and walks the tree.
            IdContent.ValueChanged += new EventHandler<ContentChangedEventArgs>(IdContent_ValueChanged);
        }

        /// <summary>
        /// Blockのコピー・コンストラクタ
        /// </summary>
        public Block(Block other)
        {
            // ForReport, SelectedParameter, ParentBlock and the export mark are not copied, so the
            // copy is a detached root with ForReport false that always gets a tree node.
            BaseId = other.BaseId;
            BaseName = other.BaseName;
            BaseDescription = other.BaseDescription;
            ErrorWarnings = other.ErrorWarnings.Clone();

            this.RootBlock = this;
            this.TN = new System.Windows.Forms.TreeNode(other.Name) { Tag = this };
            NameContent = other.NameContent.Clone();
            // The name handler is hooked and then run once by hand so the cloned name reaches the
            // new node. With a null argument the handler reads e.OldValue only for a blank name,
            // so this relies on the source name not being blank.
            NameContent.ValueChanged += new EventHandler<ContentChangedEventArgs>(NameContent_ValueChanged);
            NameContent.OnValueChanged(null);
            IdContent = other.IdContent.Clone();
            DescriptionContent = other.DescriptionContent.Clone();
            ForeignIdContent = other.ForeignIdContent.Clone();
            CommentContent = other.CommentContent.Clone();
            this.BlockType = other.BlockType;
            this.EnabledFormulaContent?.Dispose();
            // The formula text is cloned before EnabledType is assigned, so the Formula case finds
            // the copied text and does not seed "True" or "False" over it.
            this.EnabledFormulaContent = other.EnabledFormulaContent.Clone();
            this.EnabledRefList = other.EnabledRefList.Clone();
            this.EnabledType = other.EnabledType;
            // The Yes and No cases have already set the flag; for a Formula copy only this
            // assignment carries it over. The icon indices are then copied directly so the node
            // looks like the source's.
            this.Enabled = other.Enabled;
            this.TN.SelectedImageIndex = other.TN.SelectedImageIndex;
            this.TN.ImageIndex = other.TN.ImageIndex;
            // Children are cloned through the virtual Clone and attached with AddChild, which sets
            // their parent and root to this copy and checks their Ids against the siblings already
            // copied; names are not checked again.
            this.ChildBlocks = new List<Block>();
            for (int i = 0; i < other.ChildBlocks.Count; i++)
            {
                this.AddChild((Block)other.ChildBlocks[i].Clone(), false);
            }
            this.ChildParameters = new List<ParameterBlock>();
            for (int i = 0; i < other.ChildParameters.Count; i++)
            {
                // The cloned parameter goes through AddChild, whose BlockType test routes it into
                // ChildParameters.
                this.AddChild((Block)other.ChildParameters[i].Clone(), false);
            }
            this.TagName = other.TagName;
            this.SupportedVersion = other.SupportedVersion;

            // Hooked last, as in the main constructor, so the copying above does not run the
            // reference rewrite.
            IdContent.ValueChanged += new EventHandler<ContentChangedEventArgs>(IdContent_ValueChanged);
        }

        /// <summary>
        /// Blockのデストラクタ
        /// </summary>
        ~Block()
        {
        }
        #endregion
        #endregion

        #region - Block Manipulation -
        #region 関係性の追加
        #region パブリックな操作

        /// <summary>
        /// パラメータ表示設定を親の設定に依存させる
        /// </summary>
        public void SetParameterVisibilityByParentSettings()
        {
            // Reapplies the visibility and condition last stored on this block.
            // SetParametersVisible stores them on every block it walks, so a child holds whatever
            // an ancestor most recently pushed down.
            this.SetParametersVisible(isVisibleParameters, parameterVisiblityCondition);
        }

        /// <summary>
        /// Defaults: parameters visible, with every parameter accepted.
        /// </summary>
        protected bool isVisibleParameters = true;
        protected Func<ParameterBlock, bool> parameterVisiblityCondition = b => true;

        /// <summary>
        /// パラメータ表示設定を設定し、子に依存させる
        /// </summary>
        /// <param name="visible"></param>
        /// <param name="condition"></param>
        public void SetParametersVisible(bool visible, Func<ParameterBlock, bool> condition = null)
        {
            // A null condition becomes one that accepts every parameter, so the stored delegate
            // can always be called.
            if (condition == null)
            {
                condition = b => true;
            }

            this.isVisibleParameters = visible;
            this.parameterVisiblityCondition = condition;

            // Only parameter blocks move their own node. A parameter that fails the condition is
            // taken out even when visible is true. This branch needs a parent with a tree node, so
            // it cannot run on report blocks or on parameters not yet attached.
            if (this.BlockType == BlockTypes.Parameter && condition(this as ParameterBlock))
            {
                if (visible)
                {
                    // The Contains test keeps a repeated call from adding the same node twice.
                    if (!this.ParentBlock.TN.Nodes.Contains(this.TN))
                    {
                        this.ParentBlock.TN.Nodes.Add(this.TN);
                    }
                }
                else
                {
                    this.TN.Remove();
                }
            }
            else if (this.BlockType == BlockTypes.Parameter)
            {
                this.TN.Remove();
            }

            // The same settings go down to the parameters first and then to the child blocks, so
            // the whole subtree ends with the same stored settings.
            for (int i = 0; i < this.ChildParameters.Count; i++)
            {
                this.ChildParameters[i].SetParametersVisible(visible, condition);
            }

            for (int i = 0; i < this.ChildBlocks.Count; i++)
            {
                this.ChildBlocks[i].SetParametersVisible(visible, condition);
            }
        }

        /// <summary>
        /// 子要素の追加（末尾への追加）
        /// </summary>
        /// <param name="child">子要素</param>
        public virtual void AddChild(Block child, bool checkNameSimilarity = false)
        {
            // Parent and root are set before the name and Id checks, and those checks run before
            // the child enters the list, so the child's own Id is not among the sibling Ids it is
            // tested against.
            SetParrentAndRoot(child);
            SetNameAndID(child, checkNameSimilarity);

            // Only a non-parameter child gets its node added under this block's node; a
            // parameter's node waits for SetParametersVisible.
            if (child.BlockType == BlockTypes.Parameter)
            {
                this.ChildParameters.Add(child as ParameterBlock);
            }
            else
            {
                if (!this.ForReport)
                {
                    this.TN.Nodes.Add(child.TN);
                }
                this.ChildBlocks.Add(child);
            }
        }

        /// <summary>
        /// 子要素の追加（index 番目へ追加）
        /// </summary>
        /// <param name="index">挿入位置</param>
        /// <param name="child">子要素</param>
        public virtual void InsertChild(int index, Block child, bool checkNameSimilarity = false)
        {
            // Same setup as AddChild. A negative index makes List.Insert throw
            // ArgumentOutOfRangeException after the parent, root and Id have already been changed.
            SetParrentAndRoot(child);
            SetNameAndID(child, checkNameSimilarity);

            if (child.BlockType == BlockTypes.Parameter)
            {
                // An index at or past the end appends. Example: with two parameters, index 2 or 5
                // appends, and index 1 goes before the second. For parameters the index counts
                // within ChildParameters only.
                if (ChildParameters.Count > index)
                    ChildParameters.Insert(index, child as ParameterBlock);
                else
                    ChildParameters.Add(child as ParameterBlock);
            }
            else
            {
                // ChildBlocks and TN.Nodes take the same index, which keeps their orders aligned
                // for later inserts and removals.
                if (ChildBlocks.Count > index)
                {
                    this.ChildBlocks.Insert(index, child);
                    if (!this.ForReport)
                        this.TN.Nodes.Insert(index, child.TN);
                }
                else
                {
                    this.ChildBlocks.Add(child);
                    if (!this.ForReport)
                        this.TN.Nodes.Add(child.TN);
                }
            }
        }

        /// <summary>
        /// 引数をこのブロックの直前へ挿入する
        /// </summary>
        /// <param name="sibiling">挿入する要素</param>
        public virtual void InsertBeforeSelf(Block sibiling, bool checkNameSimilarity = false)
        {
            // The new sibling takes this block's slot in the parent's ChildBlocks, and this block
            // shifts one place later. Without a parent nothing happens.
            if (this.ParentBlock != null)
                this.ParentBlock.InsertChild(IndexInParrent, sibiling, checkNameSimilarity);
        }
        #endregion
        #region プライベートな操作
        /// <summary>
        /// 子要素の削除
        /// </summary>
        /// <param name="child">削除する要素</param>
        private void RemoveChild(Block child)
        {
            // Detaches the tree node and the list entry, then makes the child a root of its own.
            // The child's descendants keep their RootBlock until the child is attached again
            // through AddChild or InsertChild, which walk the whole subtree.
            if (!this.ForReport)
            {
                this.TN.Nodes.Remove(child.TN);
            }
            if (child.BlockType == BlockTypes.Parameter)
            {
                ChildParameters.Remove(child as ParameterBlock);
            }
            else
            {
                ChildBlocks.Remove(child);
            }
            child.ParentBlock = null;
            child.RootBlock = child;
        }

        /// <summary>
        /// 削除後に新たに子要素を挿入する
        /// </summary>
        /// <param name="index">入換える要素の index 番目</param>
        /// <param name="child">入換える要素</param>
        private void ReplaceChild(int index, Block child, bool checkNameSimilarity = false)
        {
            // The old entry is taken from the list that matches the new child's kind, at the same
            // index, and its virtual Remove runs before the insert, so the index names the freed
            // slot.
            if (child.BlockType == BlockTypes.Parameter)
            {
                this.ChildParameters[index].Remove();
            }
            else
            {
                this.ChildBlocks[index].Remove();
            }
            InsertChild(index, child, checkNameSimilarity);
        }
        #endregion
        #endregion
        #region 関係性の削除
        #region パブリックな操作

        /// <summary>
        /// このBlockを引数の Blotckと入換える
        /// </summary>
        /// <param name="other">入換える Block</param>
        public void ReplaceWith(Block other, bool checkNameSimilarity = false)
        {
            // Passes this block's position in the parent's ChildBlocks as the index. Without a
            // parent nothing happens.
            if (this.ParentBlock != null)
                this.ParentBlock.ReplaceChild(IndexInParrent, other, checkNameSimilarity);
        }

        /// <summary>
        /// 親から子要素を削除する.
        /// </summary>
        public virtual void Remove()
        {
            // A block with no parent is left alone; otherwise the parent picks the list by
            // BlockType.
            if (this.ParentBlock != null)
            {
                this.ParentBlock.RemoveChild(this);
            }
        }

        /// <summary>
        /// 親の子要素のリスト中の順序を一つ前に上げる
        /// </summary>
        public virtual void MoveUp()
        {
            if (this.ParentBlock != null)
            {
                // The index is read before Remove, since after removal IndexInParrent would return
                // -1.
                int index = IndexInParrent;
                if (index > 0)
                {
                    Block parent = this.ParentBlock;
                    //移動対象を削除
                    this.Remove();
                    //一つ前の要素の直前に挿入するにより、一つ上に来る
                    parent.InsertChild(index - 1, this);
                    // Removing the node from its tree drops the selection, so it is restored when
                    // the node sits in a TreeView.
                    if (!this.ForReport)
                    {
                        if (this.TN.TreeView != null)
                        {
                            //選択状態をする
                            this.TN.TreeView.SelectedNode = this.TN;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 親の子要素のリスト中の順序を一つ後ろに下げる
        /// </summary>
        public virtual void MoveDown()
        {
            if (this.ParentBlock != null)
            {
                // There is no upper bound test, because InsertChild appends when the index is past
                // the end. Example: with three siblings, the last one at 2 is removed, leaving 2,
                // and index 3 appends it, so it stays last; the middle one at 1 goes back in at 2,
                // after the former last.
                int index = IndexInParrent;

                Block parent = this.ParentBlock;
                //移動対象を削除
                this.Remove();
                //一つ後ろの要素の直後に挿入するにより、一つ下がる
                parent.InsertChild(index + 1, this);

                // ForReport blocks have no tree node to select.
                if (!this.ForReport && this.TN.TreeView != null)
                {
                    //選択状態をする
                    this.TN.TreeView.SelectedNode = this.TN;
                }
            }
        }
        #endregion

        #endregion
        #region エラーの追加
        public void ClearErrors()
        {
            // Clears recursively, and for a parameter also clears its Data errors, so GetErrors
            // returns nothing afterwards.
            ErrorWarnings.Clear();
            for (int i = 0; i < ChildBlocks.Count; i++)
            {
                ChildBlocks[i].ClearErrors();
            }
            for (int i = 0; i < ChildParameters.Count; i++)
            {
                ChildParameters[i].ClearErrors();
            }
            if (BlockType == BlockTypes.Parameter)
            {
                (this as ParameterBlock).Data.ClearErrors();
            }

        }
        public virtual void DiagnosisErrors()
        {
            // In this class the method only recurses, through the child blocks first and then the
            // parameters.
            List<DataManager.ErrorWarning> rootErrWarnings = new List<DataManager.ErrorWarning>(ErrorWarnings);
            for (int i = 0; i < ChildBlocks.Count; i++)
            {
                ChildBlocks[i].DiagnosisErrors();
            }
            for (int i = 0; i < ChildParameters.Count; i++)
            {
                ChildParameters[i].DiagnosisErrors();
            }
        }
        public List<DataManager.ErrorWarning> GetErrors()
        {
            // Result order: this block's own warnings, then each child block's subtree, then each
            // parameter's, then this parameter's Data errors. The list is new, so callers can
            // change it without touching ErrorWarnings.
            List<DataManager.ErrorWarning> rtn = new List<DataManager.ErrorWarning>(ErrorWarnings);
            for (int i = 0; i < ChildBlocks.Count; i++)
            {
                rtn.AddRange(ChildBlocks[i].GetErrors());
            }
            for (int i = 0; i < ChildParameters.Count; i++)
            {
                rtn.AddRange(ChildParameters[i].GetErrors());
            }
            if (BlockType == BlockTypes.Parameter)
            {
                rtn.AddRange((this as ParameterBlock).Data.GetErrors());
            }
            return rtn;
        }
        #endregion

        #region XMLの読込み
        public virtual void LoadXml(XElement xElement)
        {
            // Content is read only when the element's local name equals TagName; namespaces are
            // ignored because only LocalName is compared.
            if (xElement.Name.LocalName == this.TagName)
            {
                XAttribute xAttribute = xElement.FirstAttribute;
                while (xAttribute != null)
                {
                    string attrName = xAttribute.Name.LocalName;
                    switch (attrName)
                    {
                        // SuppressPrintOut is accepted and dropped; without this case it would be
                        // reported as unknown.
                        case "SuppressPrintOut":
                            break;
                        case "Id":
                            {
                                // LoadBlockId keeps the raw attribute as the Id and returns the
                                // cleaned form, so a difference only becomes a warning.
                                if (this.LoadBlockId(xAttribute) != xAttribute.Value)
                                {
                                    ErrorWarnings.Add(new QuareLia.DataManager.ErrorWarning("Invalid characters in Id.", this.TagName, xElement.Name.LocalName, xElement.GetPath(), ErrorWarningTypes.Warning));
                                }

                                break;
                            }
                        case "Enabled":
                            {
                                // bool.Parse accepts "true" or "false" in any letter case and
                                // throws FormatException on anything else, which leaves LoadXml.
                                // An EnabledFormula element read later switches the type to
                                // Formula.
                                this.EnabledType = bool.Parse(xAttribute.Value) ? EnabledTypes.Yes : EnabledTypes.No;
                                break;
                            }
                        default:
                            {
                                ErrorWarnings.Add(new QuareLia.DataManager.ErrorWarning("Unknown attribute", this.TagName, xAttribute.Name.LocalName, xElement.GetPath(), ErrorWarningTypes.Warning));
                                break;
                            }
                    }
                    xAttribute = xAttribute.NextAttribute;
                }

                // Walks the child elements only; text or comment nodes between them are skipped.
                System.Xml.Linq.XElement xSubElement = xElement.Elements().FirstOrDefault();
                // Each pass handles one child element; unknown names become warnings and do not
                // stop the walk.
                while (xSubElement != null)
                {
                    string cName = xSubElement.Name.LocalName;
                    switch (cName)
                    {
                        case "Name":
                            {
                                this.Name = xSubElement.Value;
                                break;
                            }
                        case "Description":
                            {
                                // An empty Description element leaves the description from the
                                // constructor in place.
                                if (!string.IsNullOrEmpty(xSubElement.Value))
                                    this.Description = xSubElement.Value;
                                break;
                            }
                        case "ForeignId":
                            {
                                this.ForeignId = xSubElement.Value;
                                break;
                            }
                        case "Block":
                            {
                                // The child takes this block's ForReport and is attached before it
                                // loads, so its parent, root and tree node are in place while its
                                // own children load. AddChild meanwhile gives it a sibling-unique
                                // placeholder Id, which its Id attribute then overwrites.
                                Block child = new Block(ForReport);
                                this.AddChild(child);
                                child.LoadXml(xSubElement);
                                break;
                            }
                        case "Parameter":
                            {
                                ParameterBlock paramChild = new ParameterBlock(ForReport);
                                AddChild(paramChild);
                                paramChild.LoadXml(xSubElement);
                                break;
                            }
                        // The type is switched first: with an empty formula the setter seeds
                        // "True" or "False", and the formula text from the element then replaces
                        // it.
                        case "EnabledFormula":
                            {
                                this.EnabledType = EnabledTypes.Formula;
                                this.EnabledFormula = xSubElement.Value;
                                break;
                            }
                        case "EnabledRefList":
                            {
                                // Loaded references are appended to whatever the list already
                                // holds.
                                List<XElement> refList = xSubElement.Elements().ToList();
                                for (int i = 0; i < refList.Count; i++)
                                {
                                    switch (refList[i].Name.LocalName)
                                    {
                                        case "RefParam":
                                            {
                                                RefParam refParam = new RefParam();
                                                refParam.LoadXml(refList[i]);
                                                this.EnabledRefList.Add(refParam);
                                                break;
                                            }
                                        case "RefEnum":
                                            {
                                                RefEnum refEnum = new RefEnum();
                                                refEnum.LoadXml(refList[i]);
                                                this.EnabledRefList.Add(refEnum);
                                                break;
                                            }
                                        default:
                                            {
                                                ErrorWarnings.Add(new QuareLia.DataManager.ErrorWarning("Unknown element", this.TagName + "/EnabledRefList", refList[i].Name.LocalName, refList[i].GetPath(), ErrorWarningTypes.Warning));
                                                break;
                                            }
                                    }
                                }
                                break;
                            }
                        case "UserComment":
                            {
                                this.Comment = xSubElement.Value;
                                break;
                            }
                        default:
                            {
                                ErrorWarnings.Add(new QuareLia.DataManager.ErrorWarning("Unknown element", this.TagName, xSubElement.Name.LocalName, xSubElement.GetPath(), ErrorWarningTypes.Warning));
                                break;
                            }
                    }
                    // Moves on to the next sibling element; null ends the loop.
                    xSubElement = xSubElement.ElementsAfterSelf().FirstOrDefault();
                }
            }
            else
            {
                ErrorWarnings.Add(new QuareLia.DataManager.ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// The Id handler is unhooked so loading neither rewrites references nor reshapes the Id.
        /// The raw value is stored even when GetValidID would change it, a message box is shown for
        /// each such Id, and the cleaned form is returned for the caller's comparison.
        /// </summary>
        protected string LoadBlockId(XAttribute attrib)
        {
            IdContent.ValueChanged -= new EventHandler<ContentChangedEventArgs>(IdContent_ValueChanged);
            //Id check
            string validId = Utilities.GetValidID(attrib.Value);
            Id = attrib.Value;
            if (validId != Id)
            {
                MySystem.Windows.Forms.MessageBox.Show("Id is changed during LoadXml: Block.cs/LoadBlockId");
            }
            IdContent.ValueChanged += new EventHandler<ContentChangedEventArgs>(IdContent_ValueChanged);
            return validId;
        }
        #endregion

        #region XMLの出力
        /// <summary>
        /// forReport is ignored here. Output always includes formulas and uses the Elvotec version.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            return GetXml(true, XRioVersions.Elvotec);
        }
        public virtual XElement GetXml(bool withFormula, XRioVersions exportVersion, bool userSelection)
        {
            // The output shape matches LoadXml: Id and Enabled as attributes; Name, Description,
            // ForeignId and UserComment as child elements; each written only when it is not empty.
            XElement xElement = new XElement(XName.Get(this.TagName));
            if (Id != string.Empty)
                xElement.Add(new XAttribute(XName.Get("Id"), Id));
            // Written only for a disabled block. XAttribute stores a bool as "false", which
            // LoadXml reads back as No; an enabled block omits it and loads with the constructor's
            // Yes.
            if (this.Enabled != true)
                xElement.Add(new XAttribute(XName.Get("Enabled"), Enabled));
            if (Name != string.Empty)
                xElement.Add(new XElement(XName.Get("Name"), Name));
            if (Description != string.Empty)
                xElement.Add(new XElement(XName.Get("Description"), Description));
            if (ForeignId != string.Empty)
                xElement.Add(new XElement(XName.Get("ForeignId"), ForeignId));
            if (Comment != string.Empty)
                xElement.Add(new XElement(XName.Get("UserComment"), Comment));
            // The formula and its reference list are written only for a Formula block and only
            // when withFormula is true.
            if (this.EnabledType == EnabledTypes.Formula && withFormula)
            {
                xElement.Add(GetXml_Formula());
                xElement.Add(GetXml_FormulaRefList());
            }

            // Parameters are written before child blocks. LoadXml sorts each element into its own
            // list by name, so the order between the two kinds does not matter on reload.
            for (int i = 0; i < ChildParameters.Count; i++)
            {
                // Parameters go through the two-argument overload, which passes userSelection as
                // false, so the export mark filters only child blocks.
                if (ChildParameters[i].SupportedVersion <= exportVersion)
                    xElement.Add(ChildParameters[i].GetXml(withFormula, exportVersion));
            }

            for (int i = 0; i < ChildBlocks.Count; i++)
            {
                if (this.ChildBlocks[i].SupportedVersion <= exportVersion)
                    if (userSelection == false || this.ChildBlocks[i].UserSelectedForExport)
                        xElement.Add(ChildBlocks[i].GetXml(withFormula, exportVersion, userSelection));
            }
            return xElement;
        }

        public virtual XElement GetXml(bool withFormula, XRioVersions exportVersion)
        {
            return GetXml(withFormula, exportVersion, false);
        }

        public XElement GetXml_Formula()
        {
            return new XElement(XName.Get("EnabledFormula"), this.EnabledFormula);
        }

        public XElement GetXml_FormulaRefList()
        {
            // Each reference is written with GetXml(false) into one EnabledRefList element, which
            // LoadXml reads back through its RefParam and RefEnum cases.
            XElement formulaRefList = new XElement(XName.Get("EnabledRefList"));
            for (int i = 0; i < this.EnabledRefList.Count; i++)
            {
                formulaRefList.Add(this.EnabledRefList[i].GetXml(false));
            }
            return formulaRefList;
        }

        #endregion
        #region 参照関係の構築

        /// <summary>
        /// <see cref="Block"/>が<see cref="EnabledRefList"/>内に指定されているかを返します
        /// </summary>
        /// <param name="block">検索する<see cref="ObjectModel.Block"/></param>
        /// <returns>発見則True,発見できなかった場合False</returns>
        public bool HasEnabledReference(Block block)
        {
            // Stops at the first reference whose Target is the given block; an empty list gives
            // false.
            for (int i = 0; i < this.EnabledRefList.Count; i++)
            {
                if (this.EnabledRefList[i].Target == block)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 文字列で指定された参照を解析しオブジェクトへのリンクを設定する
        /// </summary>
        /// <param name="block">rootのブロック</param>
        private List<ParameterBlock> LinkReferences(Block block)
        {
            // Only a Formula block resolves its references, each one against block.RootBlock. All
            // are resolved, but only Param-type results enter the list; a Param reference that
            // resolves to null is left out and adds an Error naming the block and its full path.
            List<ParameterBlock> linked = new List<ParameterBlock>();

            if (this.EnabledType == EnabledTypes.Formula)
            {
                for (int i = 0; i < this.EnabledRefList.Count; i++)
                {
                    ParameterBlock referedParameter = this.EnabledRefList[i].LinkReferences(block.RootBlock);
                    if (this.EnabledRefList[i].Type == RioReferenceTypes.Param)
                    {
                        if (referedParameter != null)
                        {
                            linked.Add(referedParameter);
                        }
                        else
                        {
                            ErrorWarnings.Add(new DataManager.ErrorWarning("Invalid reference address.", "Reference", block.Name, block.GetFullPath(), ErrorWarningTypes.Error));
                        }
                    }
                }
            }
            return linked;
        }
        #endregion

        public virtual object Clone()
        {
            // The copy constructor clones the whole subtree, and the copy has no parent.
            return new Block(this);
        }

        #region 個別処理

        /// <summary>
        /// Parrent をこのブロックに設定し、RootBlock も併せて更新する
        /// </summary>
        /// <param name="child"></param>
        private void SetParrentAndRoot(Block child)
        {
            // The parent is set before the root, and SetRootBlock then spreads this block's root
            // through the child's subtree.
            child.ParentBlock = this;
            this.SetRootBlock(child);
        }
        private void SetNameAndID(Block child, bool checkNameSimilarity)
        {
            // Names are made unique only against siblings of the same kind, starting from
            // BaseName.
            if (checkNameSimilarity)
            {
                var siblingNames =
                            child.BlockType == BlockTypes.Parameter
                            ? this.ChildParameters.Select(c => c.Name).ToList()
                            : this.ChildBlocks.Select(c => c.Name).ToList();

                child.Name = Utilities.GetValidName(child.BaseName, siblingNames);
            }
            var siblingIDs =
                        child.BlockType == BlockTypes.Parameter
                        ? this.ChildParameters.Select(c => c.Id).ToList()
                        : this.ChildBlocks.Select(c => c.Id).ToList();
            // The child's Id handler is off while its Id is made unique, so the rename neither
            // starts a reference rewrite nor shows a message box. A blank or whitespace Id falls
            // back to BaseId before the check.
            child.IdContent.ValueChanged -= new EventHandler<ContentChangedEventArgs>(child.IdContent_ValueChanged);
            child.Id = Utilities.GetValidID((string.IsNullOrWhiteSpace(child.Id) ? child.BaseId : child.Id), siblingIDs, false);
            child.IdContent.ValueChanged += new EventHandler<ContentChangedEventArgs>(child.IdContent_ValueChanged);
        }
        /// <summary>
        /// RootBlockを指定不要な再帰によりすべてのパラメータに設定する
        /// </summary>
        /// <param name="child"></param>
        private void SetRootBlock(Block child)
        {
            // The recursion stays on this block while it walks the child's subtree, so every node
            // in it gets this.RootBlock. Example: attaching C, which has a child D, under A whose
            // root is R gives both C and D the root R.
            child.RootBlock = this.RootBlock;
            for (int i = 0; i < child.ChildBlocks.Count; i++)
            {
                this.SetRootBlock(child.ChildBlocks[i]);
            }
            for (int i = 0; i < child.ChildParameters.Count; i++)
            {
                this.SetRootBlock(child.ChildParameters[i]);
            }
        }
        #endregion

        #region 指定されたブロックとの比較を行う検査メソッド

        public List<string> CompareWith(Block other)
        {
            // One entry per differing field, as "Field: mine <--> theirs"; an empty list means the
            // trees match. Children are compared pairwise by index, and only when this level shows
            // no difference, so the first differing level stops the descent.
            List<string> result = new List<string>();

            if (this.BlockType != other.BlockType)
            {
                result.Add(string.Format("{0}: {1} <--> {2}", "BlockType", this.BlockType, other.BlockType));
            }
            if (this.Id != other.Id)
            {
                result.Add(string.Format("{0}: {1} <--> {2}", "Id", this.Id, other.Id));
            }
            if (this.Name != other.Name)
            {
                result.Add(string.Format("{0}: {1} <--> {2}", "Name", this.Name, other.Name));
            }
            if (this.Description != other.Description)
            {
                result.Add(string.Format("{0}: {1} <--> {2}", "Description", this.Description, other.Description));
            }
            if (this.ForeignId != other.ForeignId)
            {
                result.Add(string.Format("{0}: {1} <--> {2}", "ForeignId", this.ForeignId, other.ForeignId));
            }
            if (this.Comment != other.Comment)
            {
                result.Add(string.Format("{0}: {1} <--> {2}", "Comment", this.Comment, other.Comment));
            }
            if (this.Enabled != other.Enabled)
            {
                result.Add(string.Format("{0}: {1} <--> {2}", "Enabled", this.Enabled, other.Enabled));
            }

            if (this.EnabledType != other.EnabledType)
            {
                result.Add(string.Format("{0}: {1} <--> {2}", "EnabledType", this.EnabledType, other.EnabledType));
            }
            if (this.EnabledFormula != other.EnabledFormula)
            {
                result.Add(string.Format("{0}: {1} <--> {2}", "Comment", this.EnabledFormula, other.EnabledFormula));
            }
            // Reference lists are compared pair by pair only when their counts match; a count
            // mismatch gives a single entry.
            if (this.EnabledRefList.Count == other.EnabledRefList.Count)
            {
                for (int i = 0; i < this.EnabledRefList.Count; i++)
                {
                    result.AddRange(this.EnabledRefList[i].CompareWith(other.EnabledRefList[i]));
                }
            }
            else
            {
                result.Add(string.Format("{0}: {1} <--> {2}", "EnabledRefList.Count", this.EnabledRefList.Count, other.EnabledRefList.Count));
            }

            if (result.Count == 0)
            {
                if (this.ChildBlocks.Count == other.ChildBlocks.Count)
                {
                    for (int i = 0; i < this.ChildBlocks.Count; i++)
                    {
                        result.AddRange(ChildBlocks[i].CompareWith(other.ChildBlocks[i]));
                    }
                }
                else
                {
                    result.Add(string.Format("{0}: {1} <--> {2}", "ChildBlocks.Count", this.ChildBlocks.Count, other.ChildBlocks.Count));
                }

                if (this.ChildParameters.Count == other.ChildParameters.Count)
                {
                    for (int i = 0; i < this.ChildParameters.Count; i++)
                    {
                        result.AddRange(ChildParameters[i].CompareWith(other.ChildParameters[i]));
                    }
                }
                else
                {
                    result.Add(string.Format("{0}: {1} <--> {2}", "ChildParameters.Count", this.ChildParameters.Count, other.ChildParameters.Count));
                }
            }

            return result;
        }

        public List<Block> Descendants(Func<Block, bool> condition)
        {
            // Preorder: this block, then its direct parameters, then each child block's subtree.
            // Parameters are tested but not searched, so nothing below a parameter is returned.
            List<Block> rtn = new List<Block>();

            if (condition(this))
            {
                rtn.Add(this);
            }

            for (int i = 0; i < this.ChildParameters.Count; i++)
            {
                if (condition(this.ChildParameters[i]))
                {
                    rtn.Add(this.ChildParameters[i]);
                }
            }

            for (int i = 0; i < this.ChildBlocks.Count; i++)
            {
                rtn.AddRange(this.ChildBlocks[i].Descendants(condition));
            }

            return rtn;
        }

        public Block First(Func<Block, bool> condition)
        {
            // Same order as Descendants, but parameters are searched recursively through their own
            // First. Returns null when nothing matches.
            if (condition(this))
            {
                return this;
            }

            for (int i = 0; i < this.ChildParameters.Count; i++)
            {
                var res = this.ChildParameters[i].First(condition);

                if (res != null)
                {
                    return res;
                }
            }

            for (int i = 0; i < this.ChildBlocks.Count; i++)
            {
                var res = this.ChildBlocks[i].First(condition);

                if (res != null)
                {
                    return res;
                }
            }
            return null;
        }
        #endregion

        public override string ToString()
        {
            // Example: a block P under a root R gives "P", a tab, "-->", a tab, then "R/P".
            return this.Id + "\t-->\t" + this.GetFullPath();
        }

        public virtual void Dispose()
        {
            // Unhooks both change handlers, and any exception raised on the way is swallowed. The
            // block stays attached and its children are not touched.
            try
            {
                NameContent.ValueChanged -= new EventHandler<ContentChangedEventArgs>(NameContent_ValueChanged);
                IdContent.ValueChanged -= new EventHandler<ContentChangedEventArgs>(IdContent_ValueChanged);
            }
            catch
            {
                //ignore
            }
        }
        public void DisposeClear()
        {
            // Children are walked from the end because each child's DisposeClear ends with Remove,
            // which takes it out of this list; a forward loop would skip entries. Parameters are
            // only disposed here.
            for (int i = ChildBlocks.Count - 1; i >= 0; i--)
            {
                ChildBlocks[i].DisposeClear();
            }
            for (int i = ChildParameters.Count - 1; i >= 0; i--)
            {
                ChildParameters[i].Dispose();
            }
            // This block is unhooked and detached from its parent after its subtree has been
            // handled.
            this.Dispose();
            this.Remove();
            // Any entries still in the lists are overwritten with null, and the lists keep their
            // length.
            for (int i = ChildBlocks.Count - 1; i >= 0; i--)
            {
                ChildBlocks[i] = null;
            }
            for (int i = ChildParameters.Count - 1; i >= 0; i--)
            {
                ChildParameters[i] = null;
            }
        }
        public void DisposeClearChildren()
        {
            // Every child, parameters included, gets the full DisposeClear, while this block
            // itself stays attached and keeps its handlers.
            for (int i = ChildBlocks.Count - 1; i >= 0; i--)
            {
                ChildBlocks[i].DisposeClear();
            }
            for (int i = ChildParameters.Count - 1; i >= 0; i--)
            {
                ChildParameters[i].DisposeClear();
            }
        }
        public string GetFullNamePath(string seperator = "/")
        {
            // Example: a root "R" with a child "A" that has a child "X" gives "R/A/X" from X with
            // the default separator.
            return GetFullNamePahtRecursive(this.Name, seperator);
        }
        internal string GetFullNamePahtRecursive(string path, string seperator = "/")
        {
            if (this.ParentBlock != null)
                return this.ParentBlock.GetFullNamePath(seperator) + seperator + path;
            return path;
        }
        public string GetForeignIdPath(string seperator = "/")
        {
            // Walks up iteratively, putting each ancestor's ForeignId in front. A blank ForeignId
            // still leaves a segment, so a root without one gives "/F" for a child F.
            string path = this.ForeignId.ToString();
            Block parent = this.ParentBlock;
            while (parent != null)
            {
                path = parent.ForeignId + seperator + path;
                parent = parent.ParentBlock;
            }
            return path;
        }
        public string GetFullPath(string seperator = "/")
        {
            // Same shape as GetFullNamePath but built from Ids; error messages and ToString use
            // it.
            return GetFullPahtRecursive(this.Id, seperator);
        }
        internal string GetFullPahtRecursive(string path, string seperator = "/")
        {
            if (this.ParentBlock != null)
                return this.ParentBlock.GetFullPath(seperator) + seperator + path;
            else
                return path;
        }
        public Block GetBlockByPath(string path, string seperator = "/", bool trace = false)
        {
            // An exact Id match returns this block. A path that starts with the Id loses the Id
            // and one separator, and the rest is offered to the parameters first and then to the
            // child blocks; any other path gives null. Example: at root R, "R/A/P" becomes "A/P",
            // block A makes it "P", and parameter P matches exactly.
            if (path == Id)
            {
                // With trace on, each block on the way is scrolled into view and selected, which
                // needs a tree node, so trace only works with blocks that are not for reports.
                if (trace && this.TN.TreeView != null)
                {
                    this.TN.EnsureVisible();
                    this.TN.TreeView.SelectedNode = this.TN;
                }
                return this;
            }
            else if (path.StartsWith(Id))
            {
                if (trace && this.TN.TreeView != null)
                {
                    this.TN.EnsureVisible();
                    this.TN.TreeView.SelectedNode = this.TN;
                }
                path = path.Remove(0, (Id + seperator).Length);
                //路側問題
                //後ろに.Valueが必要だが、無視して良いとする
                if (this.BlockType == BlockTypes.Parameter
                    && path == "Value")
                {
                    return this;
                }
            }
            else
            {
                return null;
            }

            if (this.ChildParameters.Count > 0)
            {
                for (int i = 0; i < ChildParameters.Count; i++)
                {
                    var buffBlock = ChildParameters[i].GetBlockByPath(path, seperator, trace);
                    if (buffBlock != null)
                        return buffBlock;
                }
            }
            if (this.ChildBlocks.Count > 0)
            {
                for (int i = 0; i < ChildBlocks.Count; i++)
                {
                    var buffBlock = ChildBlocks[i].GetBlockByPath(path, seperator, trace);
                    if (buffBlock != null)
                        return buffBlock;
                }
            }
            return null;
        }
        /// <summary>
        /// Works like GetBlockByPath, but takes up a path only where the Id is followed by the
        /// separator, and when no child matches it adds a Block whose Id is the next path segment
        /// and returns what the recursion into it finds or creates.
        /// </summary>
        public Block CreateBlockByPath(string path, string seperator = "/", bool trace = false)
        {
            if (path == Id)
            {
                if (trace && this.TN.TreeView != null)
                {
                    this.TN.EnsureVisible();
                    this.TN.TreeView.SelectedNode = this.TN;
                }
                return this;
            }
            else if (path.StartsWith(Id + seperator))
            {
                if (trace && this.TN.TreeView != null)
                {
                    this.TN.EnsureVisible();
                    this.TN.TreeView.SelectedNode = this.TN;
                }
                path = path.Remove(0, (Id + seperator).Length);
                //路側問題
                //後ろに.Valueが必要だが、無視して良いとする
                if (this.BlockType == BlockTypes.Parameter
                    && path == "Value")
                {
                    return this;
                }
            }
            else
            {
                return null;
            }

            // Existing children are tried first, parameters before blocks; a new block is created
            // only when none of them takes the path.
            Block resultBuff = null;
            if (this.ChildParameters.Count > 0)
            {
                for (int i = 0; i < ChildParameters.Count; i++)
                {
                    resultBuff = ChildParameters[i].CreateBlockByPath(path, seperator, trace);
                    if (resultBuff != null)
                        return resultBuff;
                }
            }
            if (this.ChildBlocks.Count > 0)
            {
                for (int i = 0; i < ChildBlocks.Count; i++)
                {
                    resultBuff = ChildBlocks[i].CreateBlockByPath(path, seperator, trace);
                    if (resultBuff != null)
                        return resultBuff;
                }
            }
            if (resultBuff == null)
            {
                // A remaining path that is empty or holds only separators (the path ended in a
                // separator) names this block itself.
                string nextId = path.Split(new string[] { seperator }, System.StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
                if (nextId == null)
                    return this;
                Block newBlock = new Block(ForReport, "Block", nextId);
                AddChild(newBlock);
                return newBlock.CreateBlockByPath(path, seperator, trace);
            }
            return null;
        }
        public bool ExecVB()
        {
            //カレントブロックを含め、末端までポイントしている。
            //root以下で、自身および含まれるすべてのブロックごとにセットする
            bool rtn = true;

            // The seeds: a parameter runs alone; otherwise they are the parameters Descendants
            // finds that have no value references or whose formula is temporarily off.
            List<ParameterBlock> initialParameterBlocks = new List<ParameterBlock>();
            if (this.BlockType == BlockTypes.Parameter)
            {
                initialParameterBlocks = new List<ParameterBlock>() { this as ParameterBlock };
            }
            else
            {
                initialParameterBlocks = this.Descendants(b => b.BlockType == BlockTypes.Parameter && ((b as ParameterBlock).Data.ValueRefList.Count == 0 || (b as ParameterBlock).Data.TemporaryDisableFormula)).
                     ConvertAll(b => b as ParameterBlock);
            }
            List<ParameterBlock> parameterBlocks = initialParameterBlocks;
            List<Block> enabledBlocks = new List<Block>();

            // Callers must already be filled by LinkReferences, since the trace walks them. The
            // combined list puts parameters before enabled blocks, and the count tells RunFormula
            // where one kind ends.
            try
            {
                this.TraceFormula(this.RootBlock, parameterBlocks, enabledBlocks);
                this.SortFormula(parameterBlocks);
                List<Block> blocks = new List<Block>().Concat(parameterBlocks).Concat(enabledBlocks).ToList();
                rtn &= Utilities.RunFormula(RootBlock as _XRio, blocks, parameterBlocks.Count, ErrorWarnings);
            }
            catch
            {
                // Any exception makes the result false; otherwise RunFormula's own result is ANDed
                // in.
                rtn = false;
            }
            return rtn;
        }

        public void TraceFormula(Block root, List<ParameterBlock> parameterBlocks, List<Block> enabledBlocks)
        {
            List<ParameterBlock> bufferParameterBlocks = new List<ParameterBlock>();
            List<Block> bufferEnabledBlocks = enabledBlocks;

            bufferParameterBlocks.AddRange(parameterBlocks);
            // The loop bound is read again on each pass, so parameters appended during the walk
            // are visited as well, and the Contains tests keep each entry once, which ends the
            // walk on reference cycles. Example: P1 is read by P2's formula and by block B's
            // enabled formula; from [P1], P2 joins the parameters and B joins enabledBlocks, and
            // then P2's callers are checked the same way.
            for (int i = 0; i < bufferParameterBlocks.Count; i++)
            {
                ParameterBlock current = bufferParameterBlocks[i];
                List<ParameterBlock> markedBlocks = new List<ParameterBlock>();
                for (int j = 0; j < current.Callers.Count; j++)
                {
                    //一番わかりやすいのは、回りくどく聞こえるかもしれないが、ブロックの式が有効かを確認する。
                    Block caller = current.Callers[j];
                    //パラメータで、
                    if (caller.BlockType == BlockTypes.Parameter 
                        && (caller as ParameterBlock).Data.HasFormula 
                        && !(caller as ParameterBlock).Data.TemporaryDisableFormula
                        && (caller as ParameterBlock).HasFormulaReference(current))
                    {
                        //式がある && ONのとき(このパラメータの式の中身をみて、参照してるか判定)
                        markedBlocks.Add(caller as ParameterBlock);
                    }
                    // enabledBlocks is the caller's own list, so blocks added here reach ExecVB
                    // directly; only a caller whose EnabledRefList targets the current parameter
                    // qualifies.
                    if(caller.EnabledType == EnabledTypes.Formula //式でかかれていて
                        && caller.HasEnabledReference(current)    //参照していて
                        && !bufferEnabledBlocks.Contains(caller) //まだ実行リストに入っていない
                        )//式でかかれている
                    {
                        bufferEnabledBlocks.Add(caller);
                    }
                }
                for (int j = 0; j < markedBlocks.Count; j++)
                {
                    if (!bufferParameterBlocks.Contains(markedBlocks[j]))
                        bufferParameterBlocks.Add(markedBlocks[j]);
                }
            }
            // Written back in place, so the list object the caller passed in now holds the full
            // dependent set.
            parameterBlocks.Clear();
            parameterBlocks.AddRange(bufferParameterBlocks);
        }

        /// <summary>
        /// Scratch position that SortFormula writes on each block in its list; it has meaning only
        /// during a sort.
        /// </summary>
        private int sortIndex;

        /// <summary>
        /// Reorders the list so every enabled formula runs after the parameters it reads. Each
        /// block gets a sortIndex equal to its list position. While some formula parameter refers
        /// to a block with a higher sortIndex, that block is moved to the caller's index and the
        /// blocks in between shift down by one. Example: indices A=0, B=1, C=2, and A reads C. C
        /// takes index 0, and A and B become 1 and 2. The pass then restarts from the same i. A
        /// reference cycle keeps swapping for ever, so the passes stop after as many as there are
        /// blocks, which is enough to settle an order without a cycle.
        /// </summary>
        private void SortFormula(List<ParameterBlock> parameterBlocks)
        {
            int l = parameterBlocks.Count;

            //ブロックを入れ替え方式でソートする。初期状態はだいたい逆順になっているため、逆順にしていく.
            for (int i = 0; i < l; i++)
            {
                parameterBlocks[i].sortIndex = i;
            }
            bool finished = false;
            int passes = 0;
            while (!finished && passes++ < l)
            {
                finished = true;
                for (int i = 0; i < l; i++)
                {
                    ParameterBlock current = parameterBlocks[i];
                    if (current.Data.HasFormula && !current.Data.TemporaryDisableFormula)
                    {
                        for (int j = 0; j < l; j++)
                        {
                            ParameterBlock reference = parameterBlocks[j];
                            // Only a referenced block that currently sits later counts; it takes
                            // the caller's index.
                            if (reference.sortIndex > current.sortIndex && current.HasFormulaReference(reference))
                            {
                                int tmp = reference.sortIndex;
                                reference.sortIndex = current.sortIndex;
                                // Blocks between the two positions move down by one so every index
                                // stays distinct; k != j skips the block just moved.
                                for (int k = 0; k < l; k++)
                                {
                                    if (parameterBlocks[k].sortIndex >= reference.sortIndex
                                        && parameterBlocks[k].sortIndex < tmp
                                        && k != j)
                                    {
                                        parameterBlocks[k].sortIndex++;
                                    }
                                }
                                i--;
                                finished = false;
                                break;
                            }
                        }
                    }
                }
            }

            // The final order is read from sortIndex. List.Sort is not stable, but the indices are
            // distinct, so the result is fixed.
            parameterBlocks.Sort((a, b) => a.sortIndex.CompareTo(b.sortIndex));
        }
        public void LinkReferences()
        {
            // Resolves this block's enabled references and, for a parameter, its Data references,
            // then records this block once as a caller of each parameter it reads before walking
            // parameters and child blocks. These Callers lists are the reverse edges TraceFormula
            // follows, so this runs on the root before ExecVB.
            List<ParameterBlock> linked = new List<ParameterBlock>();
            linked.AddRange(LinkReferences(this));
            if (this.BlockType == BlockTypes.Parameter)
            {
                linked.AddRange((this as ParameterBlock).Data.LinkReferences(this));
            }

            for (int i = 0; i < linked.Count; i++)
            {
                if (!linked[i].Callers.Contains(this))
                {
                    linked[i].Callers.Add(this);
                }
            }
            
            for (int i = 0; i < ChildParameters.Count; i++)
            {
                ChildParameters[i].LinkReferences();
            }
            for (int i = 0; i < ChildBlocks.Count; i++)
            {
                ChildBlocks[i].LinkReferences();
            }
        }

        private void UpdateRefListPath()
        {
            // Asks each enabled reference, and for a parameter each Data reference, to refresh its
            // stored path; the Id handler calls this on blocks whose paths mention the old Id.
            for (int i = 0; i < EnabledRefList.Count; i++)
            {
                EnabledRefList[i].UpdatePath();
            }
            if (this.BlockType == BlockTypes.Parameter)
            {
                ((ParameterBlock)this).Data.UpdateRefListPath();
            }
        }

        /// <summary>
        /// Mirrors a non-blank name into the tree node text; ForReport blocks have no tree node. A
        /// blank or whitespace name is rolled back to the previous value, unless there is none.
        /// </summary>
        private void NameContent_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(Name) && !ForReport)
            {
                TN.Text = Name;
            }
            else if (string.IsNullOrWhiteSpace(Name) && e.OldValue != null)
            {
                // The handler is unhooked so that restoring the old name does not call this
                // handler again.
                NameContent.ValueChanged -= new EventHandler<ContentChangedEventArgs>(NameContent_ValueChanged);
                Name = e.OldValue.ToString();
                NameContent.ValueChanged += new EventHandler<ContentChangedEventArgs>(NameContent_ValueChanged);
            }
        }
        protected void IdContent_ValueChanged(object sender, ContentChangedEventArgs e)
        {

            // e.OldValue is the Id before the change. An Id that fails RegBlockID is tried again
            // in upper case; if that form passes, it is stored with the handler unhooked and
            // references are updated as for a valid Id.
            string oldId = e.OldValue.ToString();
            if (!DataManager.Constants.RegBlockID.IsMatch(Id))
            {
                string valStr = Id;
                valStr = valStr.ToUpper();
                if (DataManager.Constants.RegBlockID.IsMatch(valStr))
                {
                    IdContent.ValueChanged -= new EventHandler<ContentChangedEventArgs>(IdContent_ValueChanged);
                    Id = valStr;
                    IdContent.ValueChanged += new EventHandler<ContentChangedEventArgs>(IdContent_ValueChanged);


                    //this とおない値を持った【参照】を書き換える
                    List<Block> workRef = RootBlock.Descendants(
                        b => 
                        (b.EnabledRefList.Exists(er => (BlockType != BlockTypes.Parameter && er.Path.Contains("." + oldId + ".")) || er.Path.EndsWith("." + oldId)))
                        || (b.BlockType == BlockTypes.Parameter 
                            && (b as ParameterBlock).Data.ValueRefList.Exists(vr => (BlockType != BlockTypes.Parameter && vr.Path.Contains("." + oldId + ".")) || vr.Path.EndsWith("." + oldId)))
                        );
                    // Reference paths are dot-separated. A path ending in ".oldId" matches for any
                    // block, and a path holding ".oldId." in the middle matches only when this
                    // block is not a parameter. Example: renaming block A matches "R.A.P" through
                    // ".A.".
                    for (int i = 0; i < workRef.Count; i++)
                    {
                        workRef[i].UpdateRefListPath();
                    }
                }
                else
                {
                    // GetValidID reshapes the Id while the handler is still hooked, so this
                    // handler runs again with the rejected Id as the old value before the warning
                    // box appears.
                    Id = Utilities.GetValidID(Id);
                    MySystem.Windows.Forms.MessageBox.Show("Start character should be one of A-Z or \"_\".\nA-Z and 0-9 and _ are allowd in the following.", Name + ": ID", MySystem.Windows.Forms.MessageBoxButtons.OK, MySystem.Windows.Forms.MessageBoxIcon.Warning);
                }
            }
            else
            {
                //this とおない値を持った【参照】を書き換える
                List<Block> workRef = RootBlock.Descendants(
                    b => 
                        (b.EnabledRefList.Exists(er => (BlockType != BlockTypes.Parameter && er.Path.Contains("." + oldId + ".")) || er.Path.EndsWith("." + oldId)))
                        || (b.BlockType == BlockTypes.Parameter 
                            && (b as ParameterBlock).Data.ValueRefList.Exists(vr => (BlockType != BlockTypes.Parameter && vr.Path.Contains("." + oldId + ".")) || vr.Path.EndsWith("." + oldId)))
                    );
                // A valid Id needs no reshaping; only the references that named the old Id are
                // refreshed.
                for (int i = 0; i < workRef.Count; i++)
                {
                    workRef[i].UpdateRefListPath();
                }
            }
        }
        #endregion
        #endregion
    }
}
