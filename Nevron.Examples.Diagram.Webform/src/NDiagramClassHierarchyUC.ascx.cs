namespace Nevron.Examples.Diagram.Webform
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Web.UI.WebControls;
	using Nevron.Diagram;
	using Nevron.Diagram.Layout;
	using Nevron.Diagram.Shapes;
	using Nevron.Diagram.WebForm;
	using Nevron.Dom;
	using Nevron.GraphicsCore;

	/// <summary>
	///	Example that demonstrates a hierarchy of all diagram element's classes.
	/// </summary>
	public class NDiagramClassHierarchyUC : NDiagramExampleUC
	{
		#region Auxiliary Classes

		/// <summary>
		/// Stores information about a class and its place in the hierarchy.
		/// </summary>
		[Serializable()]
		public class NClassInfo
		{
			public int						id;
			public Type						type;
			public NClassInfo				parentClass;
			public NClassInfo				rootClass;
			public ArrayList				derivedClasses;
			public bool						breakSubHierarchy;

			public static int m_IdCounter = 0;

			public NClassInfo(Type t)
			{
				this.type = t;
				this.id = m_IdCounter;
				m_IdCounter++;
				this.parentClass = null;
				this.rootClass = null;
				this.derivedClasses	= new ArrayList();
				this.breakSubHierarchy = false;
			}

			public override string ToString()
			{
				return this.type.Name;
			}
		}
		#endregion

		#region Constructors

		public NDiagramClassHierarchyUC()
		{
				this.Load += Page_Load;
				elementRootTypes = new ArrayList();
				documentRootTypes = new ArrayList();
				typeListIndexToClassInfo = new ArrayList();
				typeToClassInfoMap = new Hashtable();
				idToClassInfoMap = new Hashtable();
		}

		#endregion

		#region Properties

		protected virtual DropDownList RootTypesDropDownList
		{
			get
			{
				return this._RootTypesDropDownList;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Remove SelectedIndexChanged event handler
				if (this._RootTypesDropDownList != null)
				{
					this._RootTypesDropDownList.SelectedIndexChanged -= this.RootTypesDropDownList_SelectedIndexChanged;
				}
				this._RootTypesDropDownList = value;
				// Register SelectedIndexChanged event handler
				if (this._RootTypesDropDownList != null)
				{
					this._RootTypesDropDownList.SelectedIndexChanged += this.RootTypesDropDownList_SelectedIndexChanged;
				}
			}
		}
		protected virtual DropDownList RootTypeTypeDropDownList
		{
			get
			{
				return this._RootTypeTypeDropDownList;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Remove SelectedIndexChanged event handler
				if (this._RootTypeTypeDropDownList != null)
				{
					this._RootTypeTypeDropDownList.SelectedIndexChanged -= this.RootTypeTypeDropDownList_SelectedIndexChanged;
				}
				this._RootTypeTypeDropDownList = value;
				// Register SelectedIndexChanged event handler
				if (this._RootTypeTypeDropDownList != null)
				{
					this._RootTypeTypeDropDownList.SelectedIndexChanged += this.RootTypeTypeDropDownList_SelectedIndexChanged;
				}
			}
		}
		#endregion

		#region Methods

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			// Reset the Id counter
			NDiagramClassHierarchyUC.NClassInfo.m_IdCounter = 0;
			//Initialize the root types arrays
			this.InitializeRootTypes();
			//Load the diagram assembly classes
			this.LoadDiagramAssemblyClasses();
			//Bind the NClassInfos in a hierarchy
			this.BindHierarchy();
			this.BindSubHierarchies();
			if (!IsPostBack)
			{
				this.InitFormControls();
			}
			// Build the TypeListIndex-NClassInfo map
			this.BuildTypeListIndexToClassInfo();
			// Cache the document reference
			document = this.NDrawingView1.Document;
			// Register with the click event handler
			document.Click += new NodeViewEventHandler(OnNodeClicked);
			this.NDrawingView1.ViewLayout = ViewLayout.Fit;
			if (!IsPostBack)
			{
				this.RebuildDocument();
			}
			NHtmlImageMapResponse response = new NHtmlImageMapResponse();
			this.NDrawingView1.ServerSettings.BrowserResponseSettings.DefaultResponse = response;
			this.NDrawingView1.ServerSettings.ControlStateSettings.PersistControlState = true;
			this.NDrawingView1.EnableViewState = true;
		}
		public void OnNodeClicked(NNodeViewEventArgs args)
		{
			// Get the hit shape
			Nevron.Diagram.NShape shape = null;
			Nevron.Dom.INNode node = args.HitNode;

			while (shape == null)
			{
				if (node == null)
				{
					return;
				}
				shape = node as Nevron.Diagram.NShape;
				node = node.ParentNode;
			}
			// Check if there is a shape which triggered a postback
			if (shape.Tag != null)
			{
				if (! (shape.Tag is int) )
				{
					return;
				}

				int id = Convert.ToInt32(shape.Tag);
				RecreateDocument(((NClassInfo)this.idToClassInfoMap[id]).type);
			}
		}
		protected void InitFormControls()
		{
			//
			// Init the root class types combo
			//
			this.RootTypeTypeDropDownList.Items.Add("NDiagramElement hierarchy");
			this.RootTypeTypeDropDownList.Items.Add("NDocument hierarchy");
			this.RootTypeTypeDropDownList.SelectedIndex = 0;
			//
			// Init the complete hierarchy check box
			//
			this.ShowCompleteHierarchyCheckBox.Checked = false;
			//
			// Fill the root types combo
			//
			this.FillRootTypesCombo();
		}
		protected void RecreateDocument(Type rootType)
		{
			// Clear the diagram document
			document.ActiveLayer.RemoveAllChildren();
			// Begin update to disable layout
			document.BeginInit();
			// Find class info for the root type
			NClassInfo rootInfo = typeToClassInfoMap[rootType] as NClassInfo;
			if (rootInfo != null)
			{
				// Create the root class shape along with its derivatives
				Nevron.Diagram.NShape rootClassShape = CreateClassShape(null, rootInfo, rootInfo.type);
				Nevron.Diagram.NShape rootShape = rootClassShape;
				// Show the base hierarchy?
				if (rootInfo.parentClass != null && rootInfo.parentClass.rootClass != null)
				{
					rootShape = CreateBaseHierarchyShape(rootClassShape, rootInfo.parentClass.rootClass);
				}
				//
				// Layout the created structure as a tree
				//
				NTreeLayout treeLayout = new NTreeLayout(document);
				treeLayout.LevelAlignment = TreeLayoutAlign.Center;
				if (this.ShowAsLeftToRightTreeCheckBox.Checked)
				{
					treeLayout.Expand = TreeLayoutExpand.LeftToRight;
				}
				else
				{
					treeLayout.Expand = TreeLayoutExpand.TopToBottom;
				}

				treeLayout.Layout(new NNodeList(new NDiagramElement[] { rootShape }));

				document.SizeToContent(new NSizeF(10F, 10F), new NMargins(20F));
			}
			// Resume layout
			document.EndInit();
			this.NDrawingView1.Document.SizeToContent();
			this.NDrawingView1.Width = new Unit(this.NDrawingView1.Document.Bounds.Width, UnitType.Pixel);
			this.NDrawingView1.Height = new Unit(this.NDrawingView1.Document.Bounds.Height, UnitType.Pixel);

		}
		protected void InitializeRootTypes()
		{
			// Initialize the list with element root types
			this.elementRootTypes.Clear();
			this.elementRootTypes.Add(typeof(Nevron.Diagram.NDiagramElement));
			this.elementRootTypes.Add(typeof(Nevron.Diagram.NDiagramElementCollection));
			this.elementRootTypes.Add(typeof(Nevron.Diagram.NGuideline));
			this.elementRootTypes.Add(typeof(Nevron.Diagram.NModel));
			this.elementRootTypes.Add(typeof(Nevron.Diagram.NPrimitiveModel));
			this.elementRootTypes.Add(typeof(Nevron.Diagram.NAggregateModel));
			this.elementRootTypes.Add(typeof(Nevron.Diagram.NPathPrimitive));
			this.elementRootTypes.Add(typeof(Nevron.Diagram.NShape));
			this.elementRootTypes.Add(typeof(Nevron.Diagram.NShapePoint));
			this.elementRootTypes.Add(typeof(Nevron.Diagram.NLabel));
			// Initialize the list with document root types
			this.documentRootTypes.Clear();
			this.documentRootTypes.Add(typeof(Nevron.Diagram.NDocument));
		}
		protected void FillRootTypesCombo()
		{
			RootTypesDropDownList.Items.Clear();


			if (this.RootTypeTypeDropDownList.SelectedIndex == 0)
			{
				foreach (Type t in this.elementRootTypes)
				{
					NClassInfo rootInfo = typeToClassInfoMap[t] as NClassInfo;
					if (rootInfo != null)
					{
						RootTypesDropDownList.Items.Add(rootInfo.type.ToString());
					}
				}
			}
			else
			{
				foreach (Type t in this.documentRootTypes)
				{
					NClassInfo rootInfo = typeToClassInfoMap[t] as NClassInfo;
					if (rootInfo != null)
					{
						RootTypesDropDownList.Items.Add(rootInfo.type.ToString());
					}
				}
			}
		}
		protected void NavigateToRoot()
		{
			if (this.RootTypeTypeDropDownList.SelectedIndex == 0)
			{
				this.RecreateDocument(typeof(Nevron.Diagram.NDiagramElement));
			}
			else
			{
				this.RecreateDocument(typeof(Nevron.Diagram.NDocument));
			}
		}
		protected void BindHierarchy()
		{
			foreach (NClassInfo info in this.typeToClassInfoMap.Values)
			{
				info.parentClass = typeToClassInfoMap[info.type.BaseType] as NClassInfo;
				if (info.parentClass != null)
				{
					info.parentClass.derivedClasses.Add(info);
				}
			}
		}
		protected void BuildTypeListIndexToClassInfo()
		{
			this.typeListIndexToClassInfo.Clear();
			if (this.RootTypeTypeDropDownList.SelectedIndex == 0)
			{
				foreach (Type t in this.elementRootTypes)
				{
					NClassInfo info = typeToClassInfoMap[t] as NClassInfo;
					if (info != null)
					{
						this.typeListIndexToClassInfo.Add(info);
					}
				}
			}
			else
			{
				foreach (Type t in this.documentRootTypes)
				{
					NClassInfo info = typeToClassInfoMap[t] as NClassInfo;
					if (info != null)
					{
						this.typeListIndexToClassInfo.Add(info);
					}
				}
			}
		}
		protected void BindSubHierarchies()
		{
			foreach (Type t in this.elementRootTypes)
			{
				NClassInfo info = typeToClassInfoMap[t] as NClassInfo;
				info.breakSubHierarchy = true;
				info.rootClass = info;
				this.BindChildren(info);
			}
			foreach (Type t in this.documentRootTypes)
			{
				NClassInfo info = typeToClassInfoMap[t] as NClassInfo;
				info.breakSubHierarchy = true;
				info.rootClass = info;
				this.BindChildren(info);
			}
		}
		protected void BindChildren(NClassInfo info)
		{
			foreach (NClassInfo childInfo in info.derivedClasses)
			{
				if (childInfo.rootClass == null)
				{
					childInfo.rootClass = info.rootClass;
					this.BindChildren(childInfo);
				}
			}
		}
		protected void LoadDiagramAssemblyClasses()
		{
			// Remove all class info objects
			this.typeToClassInfoMap.Clear();
			this.idToClassInfoMap.Clear();
			// Get the diagram assembly
			Assembly assembly = typeof(Nevron.Diagram.NDiagramElement).Assembly;
			// Iterate through all the assembly modules
			Module[] modules = assembly.GetModules();
			foreach (Module m in modules)
			{
				// Get all module types
				Type[] types = NDiagramClassHierarchyUC.GetModuleTypes(m);
				// Iterate through all module types
				foreach (Type t in types)
				{
					try
					{
						// skip null types
						if (t == null || NDiagramClassHierarchyUC.IsTypeDelegate(t))
						{
							continue;
						}
						// we process only classes and value types
						if (! t.IsClass && ! t.IsValueType)
						{
							continue;
						}
						// We should not skip
						if (NDiagramClassHierarchyUC.MustSkipType(t))
						{
							continue;
						}
						// create a class info
						NClassInfo info = new NClassInfo(t);
						// Add info to the maps
						typeToClassInfoMap[t] = info;
						idToClassInfoMap[info.id] = info;
					}
					// Catch exceptions - this methods are indifferent to failures - TypeLoadExceptions, GenericArgumentExceptions
					catch (System.Exception)
					{
					}
				}
			}
		}
		protected NShape CreateBaseHierarchyShape(NShape classShape, NClassInfo info)
		{
			// Create a shape
			NShape shape = new Nevron.Diagram.NRectangleShape(new NRectangleF(0, 0, 140, 40));
			// Set the label text
			shape.Labels.DefaultLabel.Text = "Base " + info.type.Name + " hierarchy";
			// Store the class info's id inside the shape's tag
			shape.Tag = info.id;
			// Apply style
			shape.Style.FillStyle = new NColorFillStyle(Color.LightBlue);
			// Apply interactivity style
			Nevron.GraphicsCore.NInteractivityStyle interactivity = new Nevron.GraphicsCore.NInteractivityStyle("Follow " + info.type.Name + " hierarchy", Nevron.GraphicsCore.CursorType.Hand);
			interactivity.GeneratePostback = true;
			shape.Style.InteractivityStyle = interactivity;
			// Create default label
			shape.CreateShapeElements(ShapeElementsMask.DefaultLabel);
			// Create a port and set it as default
			NDynamicPort defaultPort = new NDynamicPort(shape.UniqueId, ContentAlignment.MiddleCenter, DynamicPortGlueMode.NoGlue);
			shape.Ports.AddChild(defaultPort);
			shape.Ports.DefaultPortUniqueId = defaultPort.UniqueId;
			// Add shape to the diagram
			document.ActiveLayer.AddChild(shape);
			// Create a connector
			NStep3Connector conn = new NStep3Connector( ! this.ShowAsLeftToRightTreeCheckBox.Checked);
			document.ActiveLayer.AddChild(conn);
			// Bind the shape with the connector
			conn.ToShape = classShape;
			conn.FromShape = shape;
			return shape;
		}
		protected NShape CreateClassShape(NShape baseClassShape, NClassInfo info, Type rootType)
		{
			NShape ret;
			// Create a shape
			ret = new Nevron.Diagram.NRectangleShape(new NRectangleF(0, 0, 140, 40));
			// Set the label text
			ret.Labels.DefaultLabel.Text = info.type.Name;
			// Create default label
			ret.CreateShapeElements(ShapeElementsMask.DefaultLabel);
			// Create a port and set it as default
			NDynamicPort defaultPort = new NDynamicPort(ret.UniqueId, ContentAlignment.MiddleCenter, DynamicPortGlueMode.NoGlue);
			ret.Ports.AddChild(defaultPort);
			ret.Ports.DefaultPortUniqueId = defaultPort.UniqueId;
			// Add shape to the diagram
			document.ActiveLayer.AddChild(ret);
			// Create a connector
			if (baseClassShape != null)
			{
				NStep3Connector conn = new NStep3Connector( ! this.ShowAsLeftToRightTreeCheckBox.Checked);
				document.ActiveLayer.AddChild(conn);
				// Bind the shape with the connector
				conn.FromShape = baseClassShape;
				conn.ToShape = ret;
			}
			// Break up the sub hierarchy?
			if (info.breakSubHierarchy && info.type != rootType && ! this.ShowCompleteHierarchyCheckBox.Checked)
			{
				CreateSubHierarchyShape(ret, info);
				return ret;
			}
			// Create shapes for all derived classes
			foreach (NClassInfo childInfo in info.derivedClasses)
			{
				CreateClassShape(ret, childInfo, rootType);
			}
			return ret;
		}
		protected NShape CreateSubHierarchyShape(NShape classShape, NClassInfo info)
		{
			// Create a shape
			NShape ret = new Nevron.Diagram.NRectangleShape(new NRectangleF(0, 0, 140, 40));
			// Set the label text
			ret.Labels.DefaultLabel.Text = info.type.Name + " hierarchy";
			// Store the class info's id inside the shape's tag
			ret.Tag = info.id;
			// Apply style
			ret.Style.FillStyle = new NColorFillStyle(Color.LightBlue);
			// Apply interactivity style
			Nevron.GraphicsCore.NInteractivityStyle interactivity = new Nevron.GraphicsCore.NInteractivityStyle("Follow " + info.type.Name + " hierarchy", Nevron.GraphicsCore.CursorType.Hand);
			interactivity.GeneratePostback = true;
			ret.Style.InteractivityStyle = interactivity;
			// Create default label
			ret.CreateShapeElements(ShapeElementsMask.DefaultLabel);
			// Create a port and set it as default
			NDynamicPort defaultPort = new NDynamicPort(ret.UniqueId, ContentAlignment.MiddleCenter, DynamicPortGlueMode.NoGlue);
			ret.Ports.AddChild(defaultPort);
			ret.Ports.DefaultPortUniqueId = defaultPort.UniqueId;
			// Add shape to the diagram
			document.ActiveLayer.AddChild(ret);
			// Create a line shape
			NLineShape line = new NLineShape();
			document.ActiveLayer.AddChild(line);
			// Bind the shape with the connector
			line.FromShape = classShape;
			line.ToShape = ret;

			return ret;
		}

		static protected System.Type[] GetModuleTypes(Module m)
		{
			Type[] ret = null;
			try
			{
				ret = m.GetTypes();
			}
			catch (ReflectionTypeLoadException exc)
			{
				ret = exc.Types;
			}
			return ret;
		}
		static protected bool IsTypeDelegate(System.Type t)
		{
			// if type is interface or value type, return false
			if (t.IsInterface || t.IsValueType)
			{
				return false;
			}

			// return types that are subclasses of System.Delegate
			return t.IsSubclassOf(typeof(System.Delegate));
		}
		static protected bool MustSkipType(System.Type type)
		{
			// skip if private or protected
			if (type.IsNestedPrivate || type.IsNestedPublic || type.IsNestedFamORAssem || type.IsNestedFamily || type.IsNestedFamANDAssem || type.IsNestedAssembly)
			{
				return true;
			}
			// Hide all internal classes
			bool hide = false;
			TypeAttributes typeAttr = type.Attributes & TypeAttributes.VisibilityMask;
			if (typeAttr == TypeAttributes.Public)
			{
				hide = true;
			}
			else
			{
				hide = false;
			}
			if (! hide)
			{
				return true;
			}
			object[] attrs = null;
			try
			{
				if (type.Name.IndexOf("__boxed") != -1)
				{
					// Skip box types
					return false;
				}
				attrs = type.GetCustomAttributes(false);
			}
			catch (Exception)
			{
				return false;
			}
			object[] customAttributes = type.GetCustomAttributes(false);
			hide = false;
			// assume we have no EditorBrowsableAttribute on the property
			bool hasAttr = false;
			// iterate over the list to check if EditorBrowsableAttribute is defined
			foreach (object attr in customAttributes)
			{
				if (attr is EditorBrowsableAttribute)
				{
					hasAttr = true;
					if ((attr as EditorBrowsableAttribute).State == EditorBrowsableState.Always)
					{
						hide = true;
						break;
					}
				}
			}
			// check if we have an attribute
			if (! hasAttr)
			{
				return false;
			}
			return ! hide;
		}

		#endregion

		#region Methods

		private void RebuildDocument()
		{
			if (this.RootTypesDropDownList.SelectedItem == null)
			{
				return;
			}
			this.document.BeginInit();
			this.RecreateDocument((this.typeListIndexToClassInfo[RootTypesDropDownList.SelectedIndex] as NClassInfo).type);
			this.document.EndInit();
		}

		private void RootTypesDropDownList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.RebuildDocument();
		}

		private void completeHierarchyCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			this.RebuildDocument();
		}
		private void RootTypeTypeDropDownList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.FillRootTypesCombo();
			this.RebuildDocument();
		}
		#endregion

		#region OnInit

		protected override void OnInit(EventArgs e)
		{
			//
			// NOTE: do not edit the following line - it is the ASP.NET designer's click to add event handlers placeholder!
			//
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// Initializes the Component. Avoid modifying this code.
		/// </summary>
		private void InitializeComponent()
		{
			this.ShowCompleteHierarchyCheckBox.CheckedChanged += new System.EventHandler(this.completeHierarchyCheckBox_CheckedChanged);
			this.ShowAsLeftToRightTreeCheckBox.CheckedChanged += new System.EventHandler(this.completeHierarchyCheckBox_CheckedChanged);
		}
		#endregion

		#region Fields

		protected Nevron.Diagram.WebForm.NDrawingView NDrawingView1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.CheckBox ShowCompleteHierarchyCheckBox;
		protected System.Web.UI.WebControls.CheckBox ShowAsLeftToRightTreeCheckBox;

		private ArrayList elementRootTypes;
		private ArrayList documentRootTypes;
		private ArrayList typeListIndexToClassInfo;
		private Hashtable typeToClassInfoMap;
		private Hashtable idToClassInfoMap;
		private DropDownList _RootTypeTypeDropDownList;
		private DropDownList _RootTypesDropDownList;

		#endregion
	}
}
