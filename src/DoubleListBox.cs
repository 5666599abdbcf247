/*
 * Provides a composite ASP.NET web control for picking items by moving them between two
 * multi-select list boxes, an available list and a selected list, using four add and remove
 * buttons. Layout, button order, sorting, padding and label texts persist in view state. Styling
 * and data properties pass straight to the child controls, and each setter resets
 * ChildControlsCreated so the next EnsureChildControls rebuilds the tree. CreateChildControls
 * wraps the children in literal HTML tables, chooses a text or image button for each role by its
 * ImageUrl, and orders the four buttons by ButtonLayout. Button clicks and list double-clicks copy
 * items across and raise the item events. DoubleListBox_PreRender then fills default captions,
 * drops available items whose values are already selected, sorts when AutoSort is on, and wires or
 * removes the double-click postbacks.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;

namespace DoubleListBoxControl
{
	/// <summary>
	/// Web server control that allows for the selection of one or more items in a list by passing items from one available-items list to a selected-item list.
	/// </summary>
	[ DefaultProperty( "Layout" ), ToolboxData( "<{0}:DoubleListBox runat=server Layout=Horizontal></{0}:DoubleListBox>" ) ]
	[ ValidationProperty( "Value" ) ]
	public class DoubleListBox : WebControl, INamingContainer, IPostBackEventHandler
	{
		/// <summary>
		/// The child controls are created once per instance. CreateChildControls only re-adds these
		/// same objects to Controls, so settings made on them through the properties survive each
		/// rebuild of the tree. _listBox1 holds the available items and _listBox2 the selected
		/// ones.
		/// </summary>
		private ListBox	_listBox1	= new ListBox();
		private ListBox	_listBox2	= new ListBox();
		private Label	_label1		= new Label();
		private Label	_label2		= new Label();
		private Button	_addAllButton		= new Button();
		private Button	_addButton			= new Button();
		private Button	_removeButton		= new Button();
		private Button	_removeAllButton	= new Button();
		/// <summary>
		/// Each image button stands in for the text button of the same role when its ImageUrl is
		/// not empty. The text-button styling properties below never touch these.
		/// </summary>
		private ImageButton _addAllImageButton		= new ImageButton();
		private ImageButton _addImageButton			= new ImageButton();
		private ImageButton _removeImageButton		= new ImageButton();
		private ImageButton _removeAllImageButton	= new ImageButton();

		/// <summary>
		/// These are backing fields for the view-state properties. Each getter overwrites its field
		/// from ViewState when a value is stored there, so a value restored on postback replaces
		/// the default written here.
		/// </summary>
		private LayoutType	_layout			= LayoutType.Horizontal;
		private ButtonLayoutType _buttonLayout = ButtonLayoutType.AddAll_Add_Remove_Removeall;
		private SortOrderType	_sortOrder		= SortOrderType.TextAscending;
		private bool	_autoSort				= false;
		private int		_buttonPadding			= 3;
		private string  _text1					= "Available";
		private string  _text2					= "Selected";
		#region Constructor

		/// <summary>
		/// Hooking PreRender here means the defaults, pruning, sorting and double-click scripts run
		/// after this request's postback click handlers have already moved items.
		/// </summary>
		public DoubleListBox ()
		{
			this.PreRender += new EventHandler(DoubleListBox_PreRender);
		}

		#endregion
		#region Properties

		/// <summary>
		/// Because the setter blanks the captions and the button width, any caption or width
		/// assigned before Layout is lost, so assign Layout first. Resetting ChildControlsCreated
		/// makes the next EnsureChildControls rebuild the table in the new shape.
		/// </summary>
		[Category("Layout"),
		Description("Layout type of the DoubleListBox. When set to LayoutType.Horizontal, the two listboxes appear side to side. When set to LayoutType.Vertical, they appear top to bottom."),
		RefreshProperties( RefreshProperties.All )]
		public LayoutType Layout
		{
			get
			{
				EnsureChildControls();
				if (this.ViewState["Layout"] != null)
				{
					_layout = (LayoutType)this.ViewState["Layout"];
				}
				return _layout;
			}
			
			set
			{					
				_layout = value;
				this.ViewState["Layout"] = _layout;
				// clear the button text so the layout defaults are applied
				AddAllButtonText	= String.Empty;
				AddButtonText		= String.Empty;
				RemoveButtonText	= String.Empty;
				RemoveAllButtonText	= String.Empty;
				// clear the button width so the layout default is applied
				ButtonWidth	= Unit.Empty;
				ChildControlsCreated = false;
			}
		}

		/// <summary>
		/// Stored in view state. The setter also forces the visibility of both all buttons, text
		/// and image alike. It therefore overrides an earlier AddAllButtonVisible or
		/// RemoveAllButtonVisible, so set those after ButtonLayout.
		/// </summary>
		[Category("Layout"),
		Description("Layout type of the buttons. Sets the order of the buttons and allows for removal of the all buttons."),
		RefreshProperties( RefreshProperties.All )]
		public ButtonLayoutType ButtonLayout
		{
			get
			{
				EnsureChildControls();
				if( this.ViewState[ "ButtonLayout" ] != null )
				{
					_buttonLayout = (ButtonLayoutType)this.ViewState[ "ButtonLayout" ];
				}
				return _buttonLayout;
			}
			// Hiding the all buttons here is repeated in DoubleListBox_PreRender, which hides them
			// again on each request.
			set
			{
				_buttonLayout = value ;
				this.ViewState[ "ButtonLayout" ] = _buttonLayout;
				if( _buttonLayout == ButtonLayoutType.Add_Remove )
				{
					_addAllButton.Visible = false;
					_removeAllButton.Visible = false;
					_addAllImageButton.Visible = false;
					_removeAllImageButton.Visible = false;
				}
				else
				{
					_addAllButton.Visible = true;
					_removeAllButton.Visible = true;
					_addAllImageButton.Visible = true;
					_removeAllImageButton.Visible = true;
				}
				ChildControlsCreated = false;
			}
		}

		/// <summary>
		/// Read only when SortAvailableItems or SortSelectedItems builds its ListItemComparer.
		/// Setting it sorts nothing until AutoSort is true or one of those methods is called.
		/// </summary>
		[Category("Behavior"),
		Description("Sort order of the ListItems when sorting is used. Can be set to order in respect to either the Text or the Value property of each ListItem, in ascending or descending order.")]
		public SortOrderType SortOrder
		{
			get
			{
				EnsureChildControls();
				if( this.ViewState[ "SortOrder" ] != null )
				{
					_sortOrder = (SortOrderType)this.ViewState[ "SortOrder" ];
				}
				return _sortOrder;
			}
			set
			{
				_sortOrder = value ;
				this.ViewState[ "SortOrder" ] = _sortOrder;
				ChildControlsCreated = false;
			}
		}

		/// <summary>
		/// When true, DoubleListBox_PreRender sorts both lists on every request after pruning the
		/// available list. Any order made with MoveSelectedItemUp or MoveSelectedItemDown is then
		/// replaced by the SortOrder order.
		/// </summary>
		[Category("Behavior"),
		Description("When set to True, the ListItems in both ListBoxes will be automatically sorted.")]
		public bool AutoSort
		{
			get
			{
				EnsureChildControls();
				if( this.ViewState[ "AutoSort" ] != null )
				{
					_autoSort = (bool)this.ViewState[ "AutoSort" ];
				}
				return _autoSort;
			}
			set
			{
				this._autoSort = value ;
				this.ViewState[ "AutoSort" ] = _autoSort;
				ChildControlsCreated = false;
			}
		}

		/// <summary>
		/// Returns the live collection of _listBox1, so adding or removing through it changes the
		/// list directly. At PreRender, items here whose Value also appears in SelectedItems are
		/// removed.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Collection of items representing the available items. These are the items in listbox1.")]
		public ListItemCollection AvailableItems
		{
			get
			{
				EnsureChildControls();
				return _listBox1.Items;
			}
		}

		/// <summary>
		/// Live collection of _listBox2. Its order is the order in which Value and
		/// ToString(separator) join the item values.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Collection of items representing the selected items. These are the items in listbox2.")]
		public ListItemCollection SelectedItems
		{
			get
			{
				EnsureChildControls();
				return _listBox2.Items;
			}
		}

		/// <summary>
		/// DoubleListBox_PreRender owns the ondblclick attribute of both lists. It adds that
		/// attribute when the control is enabled and removes it when disabled, so an ondblclick set
		/// through these collections does not last.
		/// </summary>
		[Description("Gets the collection of arbitrary attributes (for rendering only) of the html select element that gets rendered for the available side ListBox.")]
		public System.Web.UI.AttributeCollection ListBox1Attributes
		{
			get
			{
				EnsureChildControls();
				return _listBox1.Attributes;
			}
		}

		/// <summary>
		/// Returns the attributes of _listBox2, the selected list. The same ondblclick rule
		/// applies.
		/// </summary>
		[Description("Gets the collection of arbitrary attributes (for rendering only) of the html select element that gets rendered for the available side ListBox.")]
		public System.Web.UI.AttributeCollection ListBox2Attributes
		{
			get
			{
				EnsureChildControls();
				return _listBox2.Attributes;
			}
		}

		/// <summary>
		/// The data properties pass straight through to the list boxes and have no effect until
		/// DataBind is called.
		/// </summary>
		[Category("Data"),
		Description("Specific table in the DataSource to bind to the listbox containing the available items.")]
		public string ListBox1DataMember
		{
			get
			{
				EnsureChildControls();
				return _listBox1.DataMember;
			}
			set
			{
				_listBox1.DataMember = value ;
				ChildControlsCreated = false;
			}
		}

		[Category("Data"),
		Description("Specific table in the DataSource to bind to the listbox containing the selected items.")]
		public string ListBox2DataMember
		{
			get
			{
				EnsureChildControls();
				return _listBox2.DataMember;
			}
			set
			{
				_listBox2.DataMember = value ;
				ChildControlsCreated = false;
			}
		}

		[Category("Data"),
		Description("Data source that populates the items of the listbox containing the available items.")]
		public object ListBox1DataSource
		{
			get
			{
				EnsureChildControls();
				return _listBox1.DataSource;
			}
			set
			{
				_listBox1.DataSource = value;
				ChildControlsCreated = false;
			}
		}

		[Category("Data"),
		Description("Data source that populates the items of the listbox containing the selected items.")]
		public object ListBox2DataSource
		{
			get
			{
				EnsureChildControls();
				return _listBox2.DataSource;
			}
			set
			{
				_listBox2.DataSource = value;
				ChildControlsCreated = false;
			}
		}

		[Category("Data"),
		Description("Field of the data source that provides the text content of the available list items.")]
		public string ListBox1DataTextField
		{
			get
			{
				EnsureChildControls();
				return _listBox1.DataTextField;
			}
			set
			{
				_listBox1.DataTextField = value ;
				ChildControlsCreated = false;
			}
		}

		[Category("Data"),
		Description("Field of the data source that provides the text content of the selected list items.")]
		public string ListBox2DataTextField
		{
			get
			{
				EnsureChildControls();
				return _listBox2.DataTextField;
			}
			set
			{
				_listBox2.DataTextField = value ;
				ChildControlsCreated = false;
			}
		}

		[Category("Data"),
		Description("Formatting string used to control how data bound to the listbox containing the available items is displayed.")]
		public string ListBox1DataTextFormatString
		{
			get
			{
				EnsureChildControls();
				return _listBox1.DataTextFormatString;
			}
			set
			{
				_listBox1.DataTextFormatString = value ;
				ChildControlsCreated = false;
			}
		}

		[Category("Data"),
		Description("Formatting string used to control how data bound to the listbox containing the selected items is displayed.")]
		public string ListBox2DataTextFormatString
		{
			get
			{
				EnsureChildControls();
				return _listBox2.DataTextFormatString;
			}
			set
			{
				_listBox2.DataTextFormatString = value ;
				ChildControlsCreated = false;
			}
		}

		[Category("Data"),
		Description("Field of the data source that provides the value of each available list item.")]
		public string ListBox1DataValueField
		{
			get
			{
				EnsureChildControls();
				return _listBox1.DataValueField;
			}
			set
			{
				_listBox1.DataValueField = value ;
				ChildControlsCreated = false;
			}
		}

		[Category("Data"),
		Description("Field of the data source that provides the value of each selected list item.")]
		public string ListBox2DataValueField
		{
			get
			{
				EnsureChildControls();
				return _listBox2.DataValueField;
			}
			set
			{
				_listBox2.DataValueField = value ;
				ChildControlsCreated = false;
			}
		}
		
		/// <summary>
		/// The list and label style setters write the same value to both children, while the
		/// getters read only the first child.
		/// </summary>
		[Description("Background color of the listboxes."),
		Category("Appearance"),
		Bindable(true)]
		public Color ListBoxBackColor
		{
			get
			{
				EnsureChildControls();
				return _listBox1.BackColor;
			}
			set
			{
				this._listBox1.BackColor = value;
				this._listBox2.BackColor = value;
				ChildControlsCreated = false;
			}
		}

		[Description("Cascading Style Sheet (CSS) class rendered by the Web server control for the listboxes on the client."),
		Category("Appearance"),
		Bindable(true)]
		public string ListBoxCssClass
		{
			get
			{
				EnsureChildControls();
				return _listBox1.CssClass;
			}
			set
			{
				this._listBox1.CssClass = value;
				this._listBox2.CssClass = value;
				ChildControlsCreated = false;
			}
		}

		[Description("Color of the text of the listbox items."),
		Category("Appearance"),
		Bindable(true)]
		public Color ListBoxTextColor
		{
			get
			{
				EnsureChildControls();
				return _listBox1.ForeColor;
			}
			set
			{
				this._listBox1.ForeColor = value;
				this._listBox2.ForeColor = value;
				ChildControlsCreated = false;
			}
		}

		/// <summary>
		/// Unlike most getters, this one does not call EnsureChildControls. The text reaches
		/// _label1 only in DoubleListBox_PreRender, which overwrites the label on every request.
		/// </summary>
		[Category("Appearance"),
		Description("Text content of the descriptive text that appears above listbox1."),
		Bindable(true)]
		public string Text1
		{
			get
			{
				if( this.ViewState["Text1"] != null )
				{
					this._text1 = (string)this.ViewState["Text1"];
				}
				return this._text1;
			}
			set
			{
				this._text1 = value;
				this.ViewState["Text1"] = this._text1;
				ChildControlsCreated = false;
			}
		}

		[Category("Appearance"),
		Description("Text content of the descriptive text that appears above listbox2."),
		Bindable(true)]
		public string Text2
		{
			get
			{
				if( this.ViewState[ "Text2" ] != null )
				{
					this._text2 = (string)this.ViewState["Text2"];
				}
				return this._text2;
			}
			set
			{
				this._text2 = value;
				this.ViewState["Text2"] = this._text2;
				ChildControlsCreated = false;
			}
		}

		[Description("Cascading Style Sheet (CSS) class rendered for the descriptive text that appears above the listboxes on the client."),
		Category("Appearance"),
		Bindable(true)]
		public string TextCssClass
		{
			get
			{
				EnsureChildControls();
				return _label1.CssClass;
			}
			set
			{
				_label1.CssClass = value;
				_label2.CssClass = value;
				ChildControlsCreated = false;
			}
		}

		[Description("Color of the descriptive text that appears above the listboxes."),
		Category("Appearance"),
		Bindable(true)]
		public Color TextColor
		{
			get
			{
				EnsureChildControls();
				return _label1.ForeColor;
			}
			set
			{
				this._label1.ForeColor = value;
				this._label2.ForeColor = value;
				ChildControlsCreated = false;
			}
		}

		/// <summary>
		/// Applies to the four text buttons only. Unit.Empty, which the Layout setter assigns, lets
		/// DoubleListBox_PreRender choose 72px or 24px. That choice tests _addAllButton's width,
		/// which is the value this getter returns.
		/// </summary>
		[Category("Layout"),
		Description("Width of the buttons."),
		Bindable(true)]
		public Unit ButtonWidth
		{
			get
			{
				EnsureChildControls();
				return _addAllButton.Width;
			}
			set
			{
				this._addAllButton.Width	= value;
				this._addButton.Width		= value;
				this._removeButton.Width	= value;
				this._removeAllButton.Width	= value;
				ChildControlsCreated = false;
			}
		}

		/// <summary>
		/// Both branches return the add-all button's height, and an unset height reads as
		/// Unit.Empty. Only the text buttons are sized.
		/// </summary>
		[Description("Height of the buttons."),
		Category("Layout"),
		Bindable(true)]
		public Unit ButtonHeight
		{
			get
			{
				EnsureChildControls();
				if( _addAllButton.Height.IsEmpty )
				{
					return Unit.Empty;
				}
				else
				{
					return _addAllButton.Height;
				}
			}
			set
			{
				this._addAllButton.Height	= value;
				this._addButton.Height		= value;
				this._removeButton.Height	= value;
				this._removeAllButton.Height	= value;
				ChildControlsCreated = false;
			}
		}

		/// <summary>
		/// The value is written into the cellpadding attribute of each inner button table, so 3
		/// renders cellpadding="3". A negative number is written the same way, with its minus sign.
		/// </summary>
		[Category("Layout"),
		Description("Width of the padding (in pixels) surrounding the buttons.")]
		public int ButtonPadding
		{
			get
			{
				EnsureChildControls();
				if( this.ViewState["ButtonPadding"] != null )
				{
					this._buttonPadding = (int)this.ViewState["ButtonPadding"];
				}
				return this._buttonPadding;
			}
			set
			{
				this._buttonPadding = value;
				this.ViewState["ButtonPadding"] = _buttonPadding;
				ChildControlsCreated = false;
			}
		}

		/// <summary>
		/// This and the following button styling properties set all four text buttons and read back
		/// from _addAllButton. The image buttons keep their own styling.
		/// </summary>
		[Description("Background color of the buttons."),
		Category("Appearance"),
		Bindable(true)]
		public Color ButtonBackColor
		{
			get
			{
				EnsureChildControls();
				return _addAllButton.BackColor;
			}
			set
			{
				this._addAllButton.BackColor	= value;
				this._addButton.BackColor		= value;
				this._removeButton.BackColor	= value;
				this._removeAllButton.BackColor	= value;
				ChildControlsCreated = false;
			}
		}

		[Description("Border color of the buttons."),
		Category("Appearance"),
		Bindable(true)]
		public Color ButtonBorderColor
		{
			get
			{
				EnsureChildControls();
				return _addAllButton.BorderColor;
			}
			set
			{
				this._addAllButton.BorderColor	= value;
				this._addButton.BorderColor		= value;
				this._removeButton.BorderColor	= value;
				this._removeAllButton.BorderColor	= value;
				ChildControlsCreated = false;
			}
		}

		[Description("Border style of the buttons."),
		Category("Appearance"),
		Bindable(true)]
		public BorderStyle ButtonBorderStyle
		{
			get
			{
				EnsureChildControls();
				return _addAllButton.BorderStyle;
			}
			set
			{
				this._addAllButton.BorderStyle	= value;
				this._addButton.BorderStyle		= value;
				this._removeButton.BorderStyle	= value;
				this._removeAllButton.BorderStyle	= value;
				ChildControlsCreated = false;
			}
		}

		[Description("Border width of the buttons."),
		Category("Appearance"),
		Bindable(true)]
		public Unit ButtonBorderWidth
		{
			get
			{
				EnsureChildControls();
				return _addAllButton.BorderWidth;
			}
			set
			{
				this._addAllButton.BorderWidth	= value;
				this._addButton.BorderWidth		= value;
				this._removeButton.BorderWidth	= value;
				this._removeAllButton.BorderWidth	= value;
				ChildControlsCreated = false;
			}
		}

		[Description("Cascading Style Sheet (CSS) class rendered for the 4 buttons on the client."),
		Category("Appearance"),
		Bindable(true)]
		public string ButtonCssClass
		{
			get
			{
				EnsureChildControls();
				return _addAllButton.CssClass;
			}
			set
			{
				this._addAllButton.CssClass	= value;
				this._addButton.CssClass		= value;
				this._removeButton.CssClass	= value;
				this._removeAllButton.CssClass	= value;
				ChildControlsCreated = false;
			}
		}

		[Description("Color of the text of the buttons."),
		Category("Appearance"),
		Bindable(true)]
		public Color ButtonTextColor
		{
			get
			{
				EnsureChildControls();
				return _addAllButton.ForeColor;
			}
			set
			{
				this._addAllButton.ForeColor	= value;
				this._addButton.ForeColor		= value;
				this._removeButton.ForeColor	= value;
				this._removeAllButton.ForeColor	= value;
				ChildControlsCreated = false;
			}
		}

		/// <summary>
		/// An empty caption is replaced in DoubleListBox_PreRender by the layout default, so a
		/// button never renders blank. The buttons have view state turned off, so a caption set
		/// from code lasts only for the request that sets it.
		/// </summary>
		[Category("Appearance"),
		Description("Text caption displayed in the add item button."),
		Bindable(true)]
		public string AddButtonText
		{
			get
			{
				EnsureChildControls();
				return this._addButton.Text;
			}
			set
			{
				this._addButton.Text = value;
				ChildControlsCreated = false;
			}
		}

		[Category("Appearance"),
		Description("Text caption displayed in the remove-item button."),
		Bindable(true)]
		public string RemoveButtonText
		{
			get
			{
				EnsureChildControls();
				return this._removeButton.Text;
			}
			set
			{
				this._removeButton.Text = value;
				ChildControlsCreated = false;
			}
		}

		[Category("Appearance"),
		Description("Text caption displayed in the add-all-items button."),
		Bindable(true)]
		public string AddAllButtonText
		{
			get
			{
				EnsureChildControls();
				return this._addAllButton.Text;
			}
			set
			{
				this._addAllButton.Text = value;
				ChildControlsCreated = false;
			}
		}

		[Category("Appearance"),
		Description("Text caption displayed in the remove-all-items button."),
		Bindable(true)]
		public string RemoveAllButtonText
		{
			get
			{
				EnsureChildControls();
				return this._removeAllButton.Text;
			}
			set
			{
				this._removeAllButton.Text = value;
				ChildControlsCreated = false;
			}
		}

		/// <summary>
		/// Sets the text button's tooltip and the image button's alternate text together, while the
		/// getter reads only the text button. An empty tooltip later gets a default in
		/// DoubleListBox_PreRender, but the alternate text does not.
		/// </summary>
		[Category("Behavior"),
		Description("Tooltip displayed when the mouse is over the add-item button."),
		Bindable(true)]
		public string AddButtonToolTip
		{
			get
			{
				EnsureChildControls();
				return _addButton.ToolTip;
			}
			set
			{
				this._addButton.ToolTip = value;
				this._addImageButton.AlternateText = value;
				ChildControlsCreated = false;
			}
		}

		[Category("Behavior"),
		Description("Tooltip displayed when the mouse is over the remove-item button."),
		Bindable(true)]
		public string RemoveButtonToolTip
		{
			get
			{
				EnsureChildControls();
				return this._removeButton.ToolTip;
			}
			set
			{
				this._removeButton.ToolTip = value;
				this._removeImageButton.AlternateText = value;
				ChildControlsCreated = false;
			}
		}

		[Category("Behavior"),
		Description("Tooltip displayed when the mouse is over the add-all-items button."),
		Bindable(true)]
		public string AddAllButtonToolTip
		{
			get
			{
				EnsureChildControls();
				return this._addAllButton.ToolTip;
			}
			set
			{
				this._addAllButton.ToolTip = value;
				this._addAllImageButton.AlternateText = value; 
				ChildControlsCreated = false;
			}
		}

		[Category("Behavior"),
		Description("Tooltip displayed when the mouse is over the remove-all-items button."),
		Bindable(true)]
		public string RemoveAllButtonToolTip
		{
			get
			{
				EnsureChildControls();
				return this._removeAllButton.ToolTip;
			}
			set
			{
				this._removeAllButton.ToolTip = value;
				this._removeAllImageButton.AlternateText = value; 
				ChildControlsCreated = false;
			}
		}

		/// <summary>
		/// A non-empty URL makes CreateChildControls place _addImageButton in the add slot instead
		/// of _addButton. An empty string switches back to the text button.
		/// </summary>
		[Category("Appearance"),
			Description("Gets or sets the url of the image to use for the Add Item Button")]
		public string AddButtonImageUrl
		{
			get
			{
				EnsureChildControls();
				return this._addImageButton.ImageUrl;
			}
			set
			{
				this._addImageButton.ImageUrl = value;
				ChildControlsCreated = false;
			}
		}

		[Category("Appearance"),
		Description("Gets or sets the url of the image to use for the Remove Item Button")]
		public string RemoveButtonImageUrl
		{
			get
			{
				EnsureChildControls();
				return this._removeImageButton.ImageUrl;
			}
			set
			{
				this._removeImageButton.ImageUrl = value;
				ChildControlsCreated = false;
			}
		}

		[Category("Appearance"),
		Description("Gets or sets the url of the image to use for the Add All Items Button")]
		public string AddAllButtonImageUrl
		{
			get
			{
				EnsureChildControls();
				return this._addAllImageButton.ImageUrl;
			}
			set
			{
				this._addAllImageButton.ImageUrl = value;
				ChildControlsCreated = false;
			}
		}

		[Category("Appearance"),
		Description("Gets or sets the url of the image to use for the Remove All Items Button")]
		public string RemoveAllButtonImageUrl
		{
			get
			{
				EnsureChildControls();
				return this._removeAllImageButton.ImageUrl;
			}
			set
			{
				this._removeAllImageButton.ImageUrl = value;
				ChildControlsCreated = false;
			}
		}

		/// <summary>
		/// Affects the text button only. DoubleListBox_PreRender hides all four text buttons when
		/// the control is disabled. For the all buttons, the ButtonLayout setter and PreRender can
		/// also override this value.
		/// </summary>
		[Category("Appearance"),
		Description("Indicates whether the add item button is rendered."),
		Bindable(true)]
		public bool AddButtonVisible
		{
			get
			{
				EnsureChildControls();
				return _addButton.Visible;
			}
			set
			{
				this._addButton.Visible = value;
				ChildControlsCreated = false;
			}
		}

		[Category("Appearance"),
		Description("Indicates whether the remove-item button is rendered."),
		Bindable(true)]
		public bool RemoveButtonVisible
		{
			get
			{
				EnsureChildControls();
				return _removeButton.Visible;
			}
			set
			{
				this._removeButton.Visible = value;
				ChildControlsCreated = false;
			}
		}

		[Category("Appearance"),
		Description("Indicates whether the add-all-items button is rendered."),
		Bindable(true)]
		public bool AddAllButtonVisible
		{
			get
			{
				EnsureChildControls();
				return _addAllButton.Visible;
			}
			set
			{
				this._addAllButton.Visible = value;
				ChildControlsCreated = false;
			}
		}

		[Category("Appearance"),
		Description("Indicates whether the remove-all-items button is rendered."),
		Bindable(true)]
		public bool RemoveAllButtonVisible
		{
			get
			{
				EnsureChildControls();
				return this._removeAllButton.Visible;
			}
			set
			{
				this._removeAllButton.Visible = value;
				ChildControlsCreated = false;
			}
		}

		/// <summary>
		/// Joins the Value of every item in _listBox2, in list order, with commas. Values "a", "b"
		/// and "c" give "a,b,c", a single item gives its value alone, and an empty list gives
		/// String.Empty. ValidationProperty makes this the string that validators check, so a
		/// required-field check fails while nothing is selected.
		/// </summary>
		[Description("Returns a comma delimited string of selected item values.")]
		public string Value
		{
			get
			{
				EnsureChildControls();
				int		i;
				string	v = String.Empty;
				i = 0;
				foreach( ListItem l in this._listBox2.Items )
				{
					// The first value is taken without a leading comma; i only counts items so the
					// first one can be told apart.
					if( i == 0 )
					{
						v = l.Value;
					}
					else
					{
						v += ',' + l.Value;
					}
					i ++;
				}
				return v;
			}
		}

		#endregion
		#region Methods

		/// <summary>
		/// Performs the same join as Value but with a caller-chosen separator, so separator " | "
		/// with values 1 and 2 returns "1 | 2". A null separator concatenates as an empty string,
		/// so the values run together.
		/// </summary>
		[Description("Returns a String that represents the selected items. This method overloads the ToString() method of Object Class, accepting a separator string and concatenating it between each ListItem value, returning a list selected item values.")]
		public string ToString( string separator)
		{
			EnsureChildControls();
			int		i;
			string	v = String.Empty;
			i = 0;
			foreach( ListItem l in this._listBox2.Items )
			{
				if( i == 0 )
				{
					v = l.Value;
				}
				else
				{
					v += separator + l.Value;
				}
				i ++;
			}
			return v;
		}
		#endregion
		#region Events

		/// <summary>
		/// In a move, ItemAdded or ItemRemoved fires once per copied item, and SelectedItemsChanged
		/// fires once afterwards for the whole move.
		/// </summary>
		public event EventHandler ItemAdded;
		public event EventHandler ItemRemoved;
		public event EventHandler SelectedItemsChanged;

		/// <summary>
		/// Handlers receive the newly created ListItem as sender, not this control, so they cast
		/// sender to ListItem to read the moved text and value. ItemRemoved follows the same rule.
		/// </summary>
		protected void OnItemAdded( ListItem	i )
		{
			if( ItemAdded != null )
			{
				ItemAdded( i, EventArgs.Empty );
			}
		}

		protected void OnItemRemoved ( ListItem i )
		{
			if( ItemRemoved != null )
			{
				ItemRemoved( i, EventArgs.Empty );
			}
		}

		/// <summary>
		/// The sender here is the control itself. This is raised only when a move copied at least
		/// one item.
		/// </summary>
		protected void OnSelectedItemsChanged()
		{
			if( SelectedItemsChanged != null )
			{
				SelectedItemsChanged( this, EventArgs.Empty );
			}
		}

		#endregion
		#region Implementation

		/// <summary>
		/// Rebuilds the whole tree each time ChildControlsCreated has been reset. Controls.Clear
		/// drops the old literal controls, and the same child instances are added again with fixed
		/// IDs, so posted selections and click events find the same controls on every request.
		/// Literal HTML strings are interleaved with the children to form the tables.
		/// </summary>
		protected override void CreateChildControls()
		{
			Controls.Clear();

			this._listBox1.ID			= "ListBox1";
			this._listBox2.ID			= "ListBox2";
			this._label1.ID				= "Label1";
			this._label2.ID				= "Label2";
			this._addAllButton.ID		= "AddAllButton";
			this._addButton.ID			= "AddButton";
			this._removeButton.ID		= "RemoveButton";
			this._removeAllButton.ID	= "RemoveAllButton";
			this._addAllImageButton.ID	= "AddAllImageButton";
			this._addImageButton.ID		= "AddImageButton";
			this._removeImageButton.ID	= "RemoveImageButton";
			this._removeAllImageButton.ID	= "RemoveAllImageButton";

			// create listbox attributes
			this._listBox1.SelectionMode = ListSelectionMode.Multiple;
			// Multiple selection lets each move act on several highlighted items at once, and the
			// 100% sizes make each list fill its table cell.
			this._listBox2.SelectionMode = ListSelectionMode.Multiple;
			// set listbox width/length
			this._listBox1.Width	= Unit.Percentage(100);
			this._listBox2.Width	= Unit.Percentage(100);
			this._listBox1.Height	= Unit.Percentage(100);
			this._listBox2.Height	= Unit.Percentage(100);
			// setup buttons
			this._addAllButton.CausesValidation			= false;
			// Every button has CausesValidation false and view state off. Moving items posts back
			// without running the page's validators, and settings made on a button from code are
			// not carried into the next request.
			this._addAllButton.EnableViewState			= false;
			this._addButton.CausesValidation			= false;
			this._addButton.EnableViewState				= false;
			this._removeButton.CausesValidation			= false;
			this._removeButton.EnableViewState			= false;
			this._removeAllButton.CausesValidation		= false;
			this._removeAllButton.EnableViewState		= false;
			this._addAllImageButton.CausesValidation	= false;
			this._addAllImageButton.EnableViewState		= false;
			this._addImageButton.CausesValidation		= false;
			this._addImageButton.EnableViewState		= false;
			this._removeImageButton.CausesValidation	= false;
			this._removeImageButton.EnableViewState		= false;
			this._removeAllImageButton.CausesValidation	= false;
			this._removeAllImageButton.EnableViewState	= false;

			// Each of these holds whichever control, text or image, its role uses. The switch
			// blocks below only ever add these four.
			WebControl	addButton;
			WebControl	removeButton;
			WebControl	addAllButton;
			WebControl	removeAllButton;


			// A button with an empty ImageUrl is rendered as a text Button. Otherwise the
			// ImageButton is used. Only the chosen control gets the click handler, once however often
			// the tree is rebuilt, and is added to the tree.
			if( this._addImageButton.ImageUrl == string.Empty )
			{
				this._addButton.Click -= new EventHandler(this._addButton_Click);
				this._addButton.Click += new EventHandler(this._addButton_Click);
				addButton = this._addButton;
			}
			else
			{
				this._addImageButton.Click -= new ImageClickEventHandler(this._addImageButton_Click);
				this._addImageButton.Click += new ImageClickEventHandler(this._addImageButton_Click);
				addButton = this._addImageButton;
			}
			if( this._removeImageButton.ImageUrl == string.Empty )
			{
				this._removeButton.Click -= new EventHandler(this._removeButton_Click);
				this._removeButton.Click += new EventHandler(this._removeButton_Click);
				removeButton = this._removeButton;
			}
			else
			{
				this._removeImageButton.Click -= new ImageClickEventHandler(this._removeImageButton_Click);
				this._removeImageButton.Click += new ImageClickEventHandler(this._removeImageButton_Click);
				removeButton = this._removeImageButton;
			}
			if( this._addAllImageButton.ImageUrl == string.Empty )
			{
				this._addAllButton.Click	-= new EventHandler(this._addAllButton_Click);
				this._addAllButton.Click	+= new EventHandler(this._addAllButton_Click);
				addAllButton = this._addAllButton;
			}
			else
			{
				this._addAllImageButton.Click	-= new ImageClickEventHandler(this._addAllImageButton_Click);
				this._addAllImageButton.Click	+= new ImageClickEventHandler(this._addAllImageButton_Click);
				addAllButton = this._addAllImageButton;
			}
			if( this._removeAllImageButton.ImageUrl == string.Empty )
			{
				this._removeAllButton.Click	-= new EventHandler(this._removeAllButton_Click);
				this._removeAllButton.Click	+= new EventHandler(this._removeAllButton_Click);
				removeAllButton = this._removeAllButton;
			}
			else
			{
				this._removeAllImageButton.Click	-= new ImageClickEventHandler(this._removeAllImageButton_Click);
				this._removeAllImageButton.Click	+= new ImageClickEventHandler(this._removeAllImageButton_Click);
				removeAllButton = this._removeAllImageButton;
			}
			
			// The value is written as the cellpadding of the tables that hold the buttons.
			string buttonPadding = ButtonPadding.ToString();


			// Horizontal layout is a three-column table with the labels in the first row and each
			// list spanning three rows at the sides. The middle column holds an upper button table
			// aligned to the bottom, a 5% spacer row, and a lower button table aligned to the top.
			if( this.Layout == LayoutType.Horizontal)
			{
				Controls.Add( new LiteralControl( "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" width=\"100%\" height=\"100%\"><tr><td width=\"50%\" height=\"1\">" ) );
				Controls.Add( this._label1 );
				Controls.Add( new LiteralControl( "</td><td>&nbsp;</td><td width=\"50%\">" ) );
				Controls.Add( this._label2 );
				Controls.Add( new LiteralControl( "</td></tr><tr><td rowspan=\"3\" valign=\"top\">" ) );
				Controls.Add( this._listBox1 );
				Controls.Add( new LiteralControl( "</td><td valign=\"bottom\"><table border=\"0\" cellspacing=\"0\" cellpadding=\"" ) );
				Controls.Add( new LiteralControl( buttonPadding ) );
				Controls.Add( new LiteralControl( "\"><tr><td>" ) );
				// The four switches fill slots one to four in turn, so reading the slots gives the
				// order in the enum name, for example Add_AddAll_RemoveAll_Remove places add,
				// add-all, remove-all, remove. Add_Remove uses the default order and relies on
				// both all buttons being hidden, leaving only add and remove visible. A value with
				// no matching case leaves its slot empty.
				switch ( this.ButtonLayout )
				{
					case ButtonLayoutType.AddAll_Add_Remove_Removeall:
						this.Controls.Add( addAllButton );
						break;
					case ButtonLayoutType.Add_Remove_AddAll_RemoveAll:
						this.Controls.Add( addButton );
						break;
					case ButtonLayoutType.Add_AddAll_Remove_RemoveAll:
						this.Controls.Add( addButton );
						break;
					case ButtonLayoutType.Add_AddAll_RemoveAll_Remove:
						this.Controls.Add( addButton );
						break;
					case ButtonLayoutType.Add_Remove:
						this.Controls.Add( addAllButton );
						break;
				}
				// Slot two sits below slot one in the same upper table.
				Controls.Add( new LiteralControl( "</td></tr><tr><td>" ) );
				switch ( this.ButtonLayout )
				{
					case ButtonLayoutType.AddAll_Add_Remove_Removeall:
						this.Controls.Add( addButton );
						break;
					case ButtonLayoutType.Add_Remove_AddAll_RemoveAll:
						this.Controls.Add( removeButton );
						break;
					case ButtonLayoutType.Add_AddAll_Remove_RemoveAll:
						this.Controls.Add( addAllButton );
						break;
					case ButtonLayoutType.Add_AddAll_RemoveAll_Remove:
						this.Controls.Add( addAllButton );
						break;
					case ButtonLayoutType.Add_Remove:
						this.Controls.Add( addButton );
						break;
				}
				Controls.Add( new LiteralControl( "</td></tr></table></td><td rowspan=\"3\" valign=\"top\">" ) );
				Controls.Add( this._listBox2 );
				// The lower table starts in the fourth row, below the 5% spacer, and holds slots
				// three and four.
				Controls.Add( new LiteralControl( "</td></tr><tr><td height=\"5%\"></td></tr><tr><td valign=\"top\"><table border=\"0\" cellspacing=\"0\" cellpadding=\"" ) );
				Controls.Add( new LiteralControl( buttonPadding ) );
				Controls.Add( new LiteralControl( "\"><tr><td>" ) );
				switch ( this.ButtonLayout )
				{
					case ButtonLayoutType.AddAll_Add_Remove_Removeall:
						this.Controls.Add( removeButton );
						break;
					case ButtonLayoutType.Add_Remove_AddAll_RemoveAll:
						this.Controls.Add( addAllButton );
						break;
					case ButtonLayoutType.Add_AddAll_Remove_RemoveAll:
						this.Controls.Add( removeButton );
						break;
					case ButtonLayoutType.Add_AddAll_RemoveAll_Remove:
						this.Controls.Add( removeAllButton );
						break;
					case ButtonLayoutType.Add_Remove:
						this.Controls.Add( removeButton );
						break;
				}
				Controls.Add( new LiteralControl( "</td></tr><tr><td>" ) );
				switch ( this.ButtonLayout )
				{
					case ButtonLayoutType.AddAll_Add_Remove_Removeall:
						this.Controls.Add( removeAllButton );
						break;
					case ButtonLayoutType.Add_Remove_AddAll_RemoveAll:
						this.Controls.Add( removeAllButton );
						break;
					case ButtonLayoutType.Add_AddAll_Remove_RemoveAll:
						this.Controls.Add( removeAllButton );
						break;
					case ButtonLayoutType.Add_AddAll_RemoveAll_Remove:
						this.Controls.Add( removeButton );
						break;
					case ButtonLayoutType.Add_Remove:
						this.Controls.Add( removeAllButton );
						break;
				}
				Controls.Add( new LiteralControl( "</td></tr></table></td></tr></table>" ) );
			}
			else
			{
				// Vertical layout stacks the label and list rows at full width, with each list row
				// taking 50% of the height. Between the two lists is a button row: slots one and
				// two side by side in a right-aligned table in the left 45%, a 10% gap, and slots
				// three and four in a left-aligned table in the right 45%.
				Controls.Add( new LiteralControl( "<table border=\"0\" cellSpacing=\"0\" cellPadding=\"0\" width=\"100%\" height=\"100%\"><tr><td colSpan=\"3\">" ) );
				Controls.Add( this._label1 );
				Controls.Add( new LiteralControl( "</td></tr><tr height=\"50%\"><td colSpan=\"3\">" ) );
				Controls.Add( this._listBox1 );
				Controls.Add( new LiteralControl( "</td></tr><tr><td align=\"right\" width=\"45%\"><table border=\"0\" cellspacing=\"0\" cellpadding=\"" ) );
				Controls.Add( new LiteralControl( buttonPadding ) );
				Controls.Add( new LiteralControl( "\"><tr><td>" ) );
				// The slot mapping matches the horizontal branch; only the cells around the
				// buttons differ.
				switch ( this.ButtonLayout )
				{
					case ButtonLayoutType.AddAll_Add_Remove_Removeall:
						this.Controls.Add( addAllButton );
						break;
					case ButtonLayoutType.Add_Remove_AddAll_RemoveAll:
						this.Controls.Add( addButton );
						break;
					case ButtonLayoutType.Add_AddAll_Remove_RemoveAll:
						this.Controls.Add( addButton );
						break;
					case ButtonLayoutType.Add_AddAll_RemoveAll_Remove:
						this.Controls.Add( addButton );
						break;
					case ButtonLayoutType.Add_Remove:
						this.Controls.Add( addAllButton );
						break;
				}
				Controls.Add( new LiteralControl( "</td><td>" ) );
				switch ( this.ButtonLayout )
				{
					case ButtonLayoutType.AddAll_Add_Remove_Removeall:
						this.Controls.Add( addButton );
						break;
					case ButtonLayoutType.Add_Remove_AddAll_RemoveAll:
						this.Controls.Add( removeButton );
						break;
					case ButtonLayoutType.Add_AddAll_Remove_RemoveAll:
						this.Controls.Add( addAllButton );
						break;
					case ButtonLayoutType.Add_AddAll_RemoveAll_Remove:
						this.Controls.Add( addAllButton );
						break;
					case ButtonLayoutType.Add_Remove:
						this.Controls.Add( addButton );
						break;
				}
				Controls.Add( new LiteralControl( "</td></tr></table></td><td width=\"10%\"></td><td align=\"left\" width=\"45%\"><table border=\"0\" cellspacing=\"0\" cellpadding=\"" ) );
				Controls.Add( new LiteralControl( buttonPadding ) );
				Controls.Add( new LiteralControl( "\"><tr><td>" ) );
				switch ( this.ButtonLayout )
				{
					case ButtonLayoutType.AddAll_Add_Remove_Removeall:
						this.Controls.Add( removeButton );
						break;
					case ButtonLayoutType.Add_Remove_AddAll_RemoveAll:
						this.Controls.Add( addAllButton );
						break;
					case ButtonLayoutType.Add_AddAll_Remove_RemoveAll:
						this.Controls.Add( removeButton );
						break;
					case ButtonLayoutType.Add_AddAll_RemoveAll_Remove:
						this.Controls.Add( removeAllButton );
						break;
					case ButtonLayoutType.Add_Remove:
						this.Controls.Add( removeButton );
						break;
				}
				Controls.Add( new LiteralControl( "</td><td>" ) );
				switch ( this.ButtonLayout )
				{
					case ButtonLayoutType.AddAll_Add_Remove_Removeall:
						this.Controls.Add( removeAllButton );
						break;
					case ButtonLayoutType.Add_Remove_AddAll_RemoveAll:
						this.Controls.Add( removeAllButton );
						break;
					case ButtonLayoutType.Add_AddAll_Remove_RemoveAll:
						this.Controls.Add( removeAllButton );
						break;
					case ButtonLayoutType.Add_AddAll_RemoveAll_Remove:
						this.Controls.Add( removeButton );
						break;
					case ButtonLayoutType.Add_Remove:
						this.Controls.Add( removeAllButton );
						break;
				}
				Controls.Add( new LiteralControl( "</td></tr></table></td></tr><tr><td colSpan=\"3\">" ) );
				Controls.Add( this._label2 );
				Controls.Add( new LiteralControl( "</td></tr><tr height=\"50%\"><td colSpan=\"3\">" ) );
				Controls.Add( this._listBox2 );
				Controls.Add( new LiteralControl( "</td></tr></table>" ) );
			}
		}

		/// <summary>
		/// Calling EnsureChildControls here rebuilds the tree if a setter reset
		/// ChildControlsCreated after the tree was last built, so late property changes still shape
		/// the output.
		/// </summary>
		protected override void Render(HtmlTextWriter output)
		{
			EnsureChildControls();
			base.Render( output );
		}
		#endregion
		#region Public Methods

		/// <summary>
		/// Binds only the two lists and does not call base.DataBind. Bound items then go through
		/// the same pruning and sorting in DoubleListBox_PreRender as items added any other way.
		/// </summary>
		public override void DataBind()
		{
			EnsureChildControls();
			this._listBox1.DataBind();
			this._listBox2.DataBind();
		}

		/// <summary>
		/// Copies the items into an ArrayList, sorts them with a ListItemComparer for the current
		/// SortOrder, then clears the list and re-adds the same ListItem objects, so their Selected
		/// state is kept. ArrayList.Sort is not stable, so items that compare as equal may change
		/// places.
		/// </summary>
		public void SortAvailableItems()
		{
			ArrayList	list = new ArrayList( this._listBox1.Items );
			list.Sort( new ListItemComparer( SortOrder ) );
			this._listBox1.Items.Clear();
			foreach( ListItem i in list)
			{
				this._listBox1.Items.Add(i);
			}
		}

		/// <summary>
		/// Works the same way as SortAvailableItems but on _listBox2. This changes the order that
		/// Value and ToString(separator) return.
		/// </summary>
		public void SortSelectedItems()
		{
			ArrayList	list = new ArrayList( this._listBox2.Items );
			list.Sort( new ListItemComparer( SortOrder ) );
			this._listBox2.Items.Clear();
			foreach( ListItem i in list)
			{
				this._listBox2.Items.Add(i);
			}
		}

		/// <summary>
		/// Acts on the first highlighted item of _listBox2 and does nothing when no item is
		/// highlighted or that item is already at the top. It swaps Text and Value between the two
		/// ListItem objects rather than moving the objects, so any other item state stays at its
		/// position. For example, A, B, C with B highlighted becomes B, A, C with index 0
		/// highlighted.
		/// </summary>
		public void MoveSelectedItemUp()
		{
			int			selectedIndex;
			selectedIndex = this._listBox2.SelectedIndex;
			if( selectedIndex == -1 )
			{
				return;
			}
			int			newIndex;
			newIndex = selectedIndex - 1;
			if( newIndex == -1 )
			{
				return;
			}

			// move text and value
			string		tmpText;
			string		tmpValue;
			string		swapText;
			string		swapValue;

			tmpText		= this._listBox2.Items[selectedIndex].Text;
			tmpValue	= this._listBox2.Items[selectedIndex].Value;
			swapText	= this._listBox2.Items[newIndex].Text;
			swapValue	= this._listBox2.Items[newIndex].Value;

			this._listBox2.Items[selectedIndex].Text	= swapText;
			this._listBox2.Items[selectedIndex].Value	= swapValue;
			this._listBox2.Items[newIndex].Text	= tmpText;
			this._listBox2.Items[newIndex].Value	= tmpValue;

			// reset selected index
			this._listBox2.Items[newIndex].Selected = true;
			// The highlight follows the moved text: the new position is selected and the old one
			// cleared. Other highlighted items keep their selection.
			this._listBox2.Items[selectedIndex].Selected = false;
		}

		/// <summary>
		/// Mirrors MoveSelectedItemUp in the downward direction. For example, A, B, C with B
		/// highlighted becomes A, C, B with index 2 highlighted.
		/// </summary>
		public void MoveSelectedItemDown()
		{
			int			selectedIndex;
			selectedIndex = this._listBox2.SelectedIndex;
			if( selectedIndex == -1 )
			{
				return;
			}
			int			newIndex;
			newIndex = selectedIndex + 1;
			// newIndex equals Count only when the highlighted item is last, since SelectedIndex is
			// at most Count - 1.
			if( newIndex == this._listBox2.Items.Count )
			{
				return;
			}
			// move text and value
			string		tmpText;
			string		tmpValue;
			string		swapText;
			string		swapValue;

			tmpText		= this._listBox2.Items[selectedIndex].Text;
			tmpValue	= this._listBox2.Items[selectedIndex].Value;
			swapText	= this._listBox2.Items[newIndex].Text;
			swapValue	= this._listBox2.Items[newIndex].Value;

			this._listBox2.Items[selectedIndex].Text	= swapText;
			this._listBox2.Items[selectedIndex].Value	= swapValue;
			this._listBox2.Items[newIndex].Text	= tmpText;
			this._listBox2.Items[newIndex].Value	= tmpValue;

			// reset selected index
			this._listBox2.Items[newIndex].Selected = true;
			this._listBox2.Items[selectedIndex].Selected = false;
		}

		#endregion
		#region Button Events

		/// <summary>
		/// The text and image handlers for each role call the same move method; only the event
		/// signature differs.
		/// </summary>
		private void _addButton_Click(object sender, EventArgs e)
		{
			_moveItemsToSelected();
		}

		private void _removeButton_Click(object sender, EventArgs e)
		{
			_moveItemsToAvailable();
		}

		private void _addAllButton_Click(object sender, EventArgs e)
		{
			_moveAllItemsToSelected();
		}

		private void _removeAllButton_Click(object sender, EventArgs e)
		{
			_moveAllItemsToAvailable();
		}

		private void _addImageButton_Click(object sender, ImageClickEventArgs e)
		{
			_moveItemsToSelected();
		}

		private void _removeImageButton_Click(object sender, ImageClickEventArgs e)
		{
			_moveItemsToAvailable();
		}

		private void _addAllImageButton_Click(object sender, ImageClickEventArgs e)
		{
			_moveAllItemsToSelected();
		}

		private void _removeAllImageButton_Click(object sender, ImageClickEventArgs e)
		{
			_moveAllItemsToAvailable();
		}

		/// <summary>
		/// Ads Selected ListItems of _listBox1 to _listBox2.
		/// </summary>
		private void _moveItemsToSelected()
		{
			ListItem		m;
			bool			changed = false;
			// Clearing the selected list's highlight first leaves only the newly added items
			// highlighted, so the user can see what just moved.
			foreach( ListItem s in _listBox2.Items )
			{
				s.Selected = false;
			}
			foreach( ListItem l in _listBox1.Items)
			{
				if( l.Selected == true )
				{
					// Each highlighted available item is copied as a new ListItem carrying only
					// Text and Value. The original stays in _listBox1 until
					// DoubleListBox_PreRender removes it by value through
					// _removeSelectedItemsFromAvailable. If the value is already in the selected
					// list, a second copy is added.
					m = new ListItem(l.Text, l.Value);
					m.Selected = true;
					_listBox2.Items.Add( m );
					OnItemAdded( m );
					changed = true;
				}
			}
			// Fires once when at least one item moved. If nothing was highlighted, no event is
			// raised.
			if( changed)
			{
				OnSelectedItemsChanged();
			}
		}

		/// <summary>
		/// Moves Selected ListItems from _listBox2 back to _listBox1.
		/// </summary>
		private void _moveItemsToAvailable()
		{
			ListItem		m;
			bool			changed = false;
			// Clears the available list's highlight so that only the returned items end up
			// highlighted there.
			foreach( ListItem s in _listBox1.Items )
			{
				s.Selected = false;
			}
			// Copies each highlighted selected item to the end of the available list, still
			// highlighted, and raises ItemRemoved with the copy.
			foreach( ListItem s in _listBox2.Items)
			{
				if( s.Selected == true )
				{
					m = new ListItem(s.Text, s.Value);
					m.Selected = true;
					_listBox1.Items.Add( m );
					OnItemRemoved( m );
					changed = true;
				}
			}
			
			// Removes the moved items from _listBox2 by walking backwards, so removing index i
			// never shifts an index that is still to be visited. The removal is kept out of the
			// foreach above, which enumerates this same collection.
			for (int i = _listBox2.Items.Count - 1; i >= 0; i--)
			{
				if (this._listBox2.Items[i].Selected == true)
				{
					this._listBox2.Items.Remove(this._listBox2.Items[i]);
				}
			}

			if( changed)
			{
				OnSelectedItemsChanged();
			}
		}

		/// <summary>
		/// Adds all ListItems of _listBox1 to _listBox2.
		/// </summary>
		private void _moveAllItemsToSelected()
		{
			ListItem		m;
			bool			changed = false;
			foreach( ListItem s in _listBox2.Items )
			{
				s.Selected = false;
			}
			// Copies every available item, highlighted or not, without a highlight, and then
			// clears _listBox1. With an empty available list, changed stays false and no event
			// fires.
			foreach( ListItem s in _listBox1.Items)
			{
				m = new ListItem(s.Text, s.Value);
				_listBox2.Items.Add( m );
				OnItemAdded( m );
				changed = true;
			}
			_listBox1.Items.Clear();
			if( changed)
			{
				OnSelectedItemsChanged();
			}
		}

		/// <summary>
		/// Moves all ListItems from _listBox2 back to _listBox1.
		/// </summary>
		private void _moveAllItemsToAvailable()
		{
			ListItem		m;
			bool			changed = false;
			foreach( ListItem s in _listBox1.Items )
			{
				s.Selected = false;
			}
			// Returns every selected item to the end of the available list without a highlight and
			// then empties _listBox2. As above, an empty list raises no events.
			foreach( ListItem s in _listBox2.Items)
			{
				m = new ListItem(s.Text, s.Value);
				_listBox1.Items.Add( m );
				OnItemRemoved( m );
				changed = true;
			}
			_listBox2.Items.Clear();
			if( changed)
			{
				OnSelectedItemsChanged();
			}
		}


		/// <summary>
		/// Removes from the available list the ListItems whose values are already in the selected list.
		/// </summary>
		private void _removeSelectedItemsFromAvailable()
		{
			// Walks _listBox1 backwards so that a removal at i leaves the lower indices unchanged.
			// Matching is by Value only, using ordinal string equality. Available values 1, 2, 3
			// with 2 selected leave 1, 3, and every available item sharing a selected value is
			// removed. The work grows with the product of the two list sizes.
			for( int i=_listBox1.Items.Count-1; i>=0; i-- )
			{
				foreach( ListItem s in _listBox2.Items )
				{
					if( _listBox1.Items[i].Value == s.Value )
					{
						_listBox1.Items.Remove( _listBox1.Items[i] );
						// break ends the inner scan because Items[i] no longer refers to the item
						// just removed.
						break;
					}
				}
			}
		}

		#endregion
		#region IPostBackEventHandler Members

		/// <summary>
		/// Receives the arguments written into the ondblclick scripts by DoubleListBox_PreRender:
		/// "ItemAdd" from a double-click on the available list and "ItemRemove" from the selected
		/// list. The browser has already posted the highlighted items, so the move acts on them.
		/// Any other argument does nothing.
		/// </summary>
		public void RaisePostBackEvent(string eventArgument)
		{
			if( eventArgument == "ItemAdd")
			{
				this._moveItemsToSelected();
			}
			else if( eventArgument == "ItemRemove")
			{

				this._moveItemsToAvailable();
			}
		}

		#endregion
		#region List Class Definitions

		/// <summary>
		/// Compares ListItems for ArrayList.Sort according to a SortOrderType. Each instance holds
		/// the order passed to its own constructor. An unknown order leaves the result at 0, so
		/// the items compare as equal.
		/// </summary>
		private class ListItemComparer : IComparer
		{ 
			private SortOrderType _sortOrder;

			public ListItemComparer( SortOrderType sortOrder )
			{
				this._sortOrder = sortOrder;
			}

			/// <summary>
			/// String CompareTo uses the current culture. The descending orders swap the operands:
			/// with TextDescending, comparing "b" to "a" computes "a".CompareTo("b"), which is
			/// negative, so "b" sorts first. The casts throw if either argument is not a ListItem.
			/// </summary>
			public int Compare(object x, object y)
			{
				ListItem	l1	= (ListItem)x;
				ListItem	l2	= (ListItem)y;
				int			order = 0;
				switch( _sortOrder )
				{
					case SortOrderType.TextAscending:
						order = l1.Text.CompareTo( l2.Text );
						break;
					case SortOrderType.TextDescending:
						order = l2.Text.CompareTo( l1.Text );
						break;
					case SortOrderType.ValueAscending:
						order = l1.Value.CompareTo( l2.Value );
						break;
					case SortOrderType.ValueDescending:
						order = l2.Value.CompareTo( l1.Value );
						break;
				}


				return order;
			}
		}
		#endregion
		#region Events

		/// <summary>
		/// Runs after this request's click and double-click handlers, so the lists it prunes and
		/// sorts already reflect any move. The steps run in order: labels and defaults, pruning,
		/// sorting, then visibility and scripts.
		/// </summary>
		private void DoubleListBox_PreRender(object sender, EventArgs e)
		{
			// The labels are refilled on every request from the view-state texts, so they always
			// follow Text1 and Text2.
			_label1.Text = Text1;
			_label2.Text = Text2;

			//AutoButton Text
			if( this._addAllButton.Text == string.Empty )
			{
				// The default captions depend on the _layout field, giving words for Vertical and
				// arrows for Horizontal. Only empty captions are filled, so captions that were set
				// are kept.
				this._addAllButton.Text		= ( this._layout == LayoutType.Vertical ) ? "Add All" : ">>";
			}
			if( this._addButton.Text == string.Empty )
			{
				this._addButton.Text		= ( this._layout == LayoutType.Vertical ) ? "Add" : ">";
			}
			if( this._removeButton.Text == string.Empty )
			{
				this._removeButton.Text		= ( this._layout == LayoutType.Vertical ) ? "Remove" : "<";
			}
			if( this._removeAllButton.Text == string.Empty )
			{
				this._removeAllButton.Text	= ( this._layout == LayoutType.Vertical ) ? "Remove All" : "<<";
			}

			// default Tooltip values
			if( this._addButton.ToolTip == string.Empty )
			{
				// The defaults go to the text buttons' tooltips only. The image buttons show
				// whatever alternate text the ToolTip properties gave them.
				this._addButton.ToolTip		= "Add Highlighted Items";
			}
			if( this._removeButton.ToolTip == string.Empty )
			{
				this._removeButton.ToolTip	= "Remove Highlighted Items" ;
			}
			if( this._addAllButton.ToolTip == string.Empty )
			{
				this._addAllButton.ToolTip	= "Add All Items" ;
			}
			if( this._removeAllButton.ToolTip == string.Empty )
			{
				this._removeAllButton.ToolTip	= "Remove All Items";
			}

			// default button width values
			if( this._addAllButton.Width.IsEmpty )
			{
				// Only _addAllButton's width is tested, and then all four buttons are set, since
				// ButtonWidth always assigns the four together: 72px for Vertical, 24px otherwise.
				this._addAllButton.Width		= ( this._layout == LayoutType.Vertical ) ? Unit.Pixel(72) : Unit.Pixel(24);
				this._addButton.Width		= ( this._layout == LayoutType.Vertical ) ? Unit.Pixel(72) : Unit.Pixel(24);
				this._removeButton.Width		= ( this._layout == LayoutType.Vertical ) ? Unit.Pixel(72) : Unit.Pixel(24);
				this._removeAllButton.Width	= ( this._layout == LayoutType.Vertical ) ? Unit.Pixel(72) : Unit.Pixel(24);
			}

			// remove selected items from available list
			_removeSelectedItemsFromAvailable();

			// perform auto sort if true
			if( AutoSort )
			{
				// Sorting runs after pruning, so removed items never take part. The order comes
				// from SortOrder.
				SortAvailableItems();
				SortSelectedItems();
			}

			// hide buttons on webcontrol is disable, remove ondblclick event
			if( this.Enabled == false )
			{
				// When disabled, the four text buttons are hidden and the double-click scripts are
				// removed, so double-clicking a list posts nothing back.
				this._addButton.Visible			= false;
				this._removeButton.Visible		= false;
				this._addAllButton.Visible		= false;
				this._removeAllButton.Visible	= false;
				this._listBox1.Attributes.Remove("ondblclick");
				this._listBox2.Attributes.Remove("ondblclick");
			}
			else
			{
				// Add_Remove keeps the all buttons hidden even when enabled. This repeats the rule
				// in the ButtonLayout setter for a value restored from view state on a postback.
				if( ButtonLayout == ButtonLayoutType.Add_Remove )
				{
					this._addAllButton.Visible		= false;
					this._removeAllButton.Visible	= false;
					this._addAllImageButton.Visible		= false;
					this._removeAllImageButton.Visible	= false;
				}
				// A double-click in a list posts back to this control, which calls
				// RaisePostBackEvent with ItemAdd or ItemRemove. Page must be set for
				// GetPostBackEventReference, as it is once the control is on a page being
				// rendered.
				_listBox1.Attributes.Add("ondblclick", "javascript:" + Page.GetPostBackEventReference(this, "ItemAdd"));
				_listBox2.Attributes.Add("ondblclick", "javascript:" + Page.GetPostBackEventReference(this, "ItemRemove"));
			}
		}

		#endregion
	}
}
