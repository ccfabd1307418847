namespace cybero.ShellExtension.Composer
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tbMainForm = new System.Windows.Forms.ToolStrip();
            this.tbContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tbContextShowText = new System.Windows.Forms.ToolStripMenuItem();
            this.tbContextShowImage = new System.Windows.Forms.ToolStripMenuItem();
            this.tbButtonQuit = new System.Windows.Forms.ToolStripButton();
            this.tbSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbButtonLoad = new System.Windows.Forms.ToolStripButton();
            this.tbButtonSave = new System.Windows.Forms.ToolStripSplitButton();
            this.tbButtonSaveSave = new System.Windows.Forms.ToolStripMenuItem();
            this.tbButtonSaveSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.tbButtonClose = new System.Windows.Forms.ToolStripButton();
            this.tbSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tbButtonNew = new System.Windows.Forms.ToolStripSplitButton();
            this.tbButtonNewExtension = new System.Windows.Forms.ToolStripMenuItem();
            this.tbButtonNewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tbButtonEdit = new System.Windows.Forms.ToolStripButton();
            this.tbButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.tbSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tbButtonImport = new System.Windows.Forms.ToolStripButton();
            this.tbButtonRegister = new System.Windows.Forms.ToolStripButton();
            this.tbButtonUnregister = new System.Windows.Forms.ToolStripButton();
            this.tbSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tbButtonProperties = new System.Windows.Forms.ToolStripButton();
            this.tbSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tbButtonHelp = new System.Windows.Forms.ToolStripSplitButton();
            this.tbButtonHelpHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tbButtonHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.sbMainForm = new System.Windows.Forms.StatusStrip();
            this.sblCurrentFile = new System.Windows.Forms.ToolStripStatusLabel();
            this.panMainForm = new System.Windows.Forms.Panel();
            this.btnTestMenu = new System.Windows.Forms.Button();
            this.btnListItemUp = new System.Windows.Forms.Button();
            this.btnListItemDown = new System.Windows.Forms.Button();
            this.lblMenuItems = new System.Windows.Forms.Label();
            this.grpGeneral = new System.Windows.Forms.GroupBox();
            this.tabHelper1 = new System.Windows.Forms.TableLayoutPanel();
            this.panHelperLeft1 = new System.Windows.Forms.Panel();
            this.btnClassIDAsName = new System.Windows.Forms.Button();
            this.cmbClassID = new System.Windows.Forms.ComboBox();
            this.lblClassID = new System.Windows.Forms.Label();
            this.btnNewClassID = new System.Windows.Forms.Button();
            this.panHelperRight1 = new System.Windows.Forms.Panel();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.tabHelper2 = new System.Windows.Forms.TableLayoutPanel();
            this.panHelperLeft2 = new System.Windows.Forms.Panel();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.panHelperRight2 = new System.Windows.Forms.Panel();
            this.chkLocationsDrives = new System.Windows.Forms.CheckBox();
            this.chkLocationsFolders = new System.Windows.Forms.CheckBox();
            this.chkLocationsFiles = new System.Windows.Forms.CheckBox();
            this.lblLocations = new System.Windows.Forms.Label();
            this.epMainForm = new System.Windows.Forms.ErrorProvider(this.components);
            this.ttMainForm = new System.Windows.Forms.ToolTip(this.components);
            this.lstMenuItems = new MenuItemListView();
            this.tbMainForm.SuspendLayout();
            this.tbContext.SuspendLayout();
            this.sbMainForm.SuspendLayout();
            this.panMainForm.SuspendLayout();
            this.grpGeneral.SuspendLayout();
            this.tabHelper1.SuspendLayout();
            this.panHelperLeft1.SuspendLayout();
            this.panHelperRight1.SuspendLayout();
            this.tabHelper2.SuspendLayout();
            this.panHelperLeft2.SuspendLayout();
            this.panHelperRight2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.epMainForm)).BeginInit();
            this.SuspendLayout();
            // 
            // tbMainForm
            // 
            this.tbMainForm.ContextMenuStrip = this.tbContext;
            this.tbMainForm.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbButtonQuit,
            this.tbSeparator1,
            this.tbButtonLoad,
            this.tbButtonSave,
            this.tbButtonClose,
            this.tbSeparator2,
            this.tbButtonNew,
            this.tbButtonEdit,
            this.tbButtonDelete,
            this.tbSeparator3,
            this.tbButtonImport,
            this.tbButtonRegister,
            this.tbButtonUnregister,
            this.tbSeparator4,
            this.tbButtonProperties,
            this.tbSeparator5,
            this.tbButtonHelp});
            this.tbMainForm.Location = new System.Drawing.Point(0, 0);
            this.tbMainForm.Name = "tbMainForm";
            this.tbMainForm.Size = new System.Drawing.Size(624, 38);
            this.tbMainForm.TabIndex = 1;
            // 
            // tbContext
            // 
            this.tbContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbContextShowText,
            this.tbContextShowImage});
            this.tbContext.Name = "ToolbarContextMenu";
            this.tbContext.Size = new System.Drawing.Size(179, 48);
            // 
            // tbContextShowText
            // 
            this.tbContextShowText.Checked = true;
            this.tbContextShowText.CheckOnClick = true;
            this.tbContextShowText.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tbContextShowText.Name = "tbContextShowText";
            this.tbContextShowText.Size = new System.Drawing.Size(178, 22);
            this.tbContextShowText.Text = "&Show Button Text";
            this.tbContextShowText.Click += new System.EventHandler(this.ToolbarContextShowText_Click);
            // 
            // tbContextShowImage
            // 
            this.tbContextShowImage.Checked = true;
            this.tbContextShowImage.CheckOnClick = true;
            this.tbContextShowImage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tbContextShowImage.Name = "tbContextShowImage";
            this.tbContextShowImage.Size = new System.Drawing.Size(178, 22);
            this.tbContextShowImage.Text = "&Show Button Image";
            this.tbContextShowImage.Click += new System.EventHandler(this.ToolbarContextShowImage_Click);
            // 
            // tbButtonQuit
            // 
            this.tbButtonQuit.Image = global::cybero.ShellExtension.Composer.Properties.Resources.quit;
            this.tbButtonQuit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbButtonQuit.Name = "tbButtonQuit";
            this.tbButtonQuit.Size = new System.Drawing.Size(34, 35);
            this.tbButtonQuit.Text = "&Quit";
            this.tbButtonQuit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tbButtonQuit.ToolTipText = "Close this window and quit the application.";
            this.tbButtonQuit.Click += new System.EventHandler(this.ToolbarButtonQuit_Click);
            // 
            // tbSeparator1
            // 
            this.tbSeparator1.Name = "tbSeparator1";
            this.tbSeparator1.Size = new System.Drawing.Size(6, 38);
            // 
            // tbButtonLoad
            // 
            this.tbButtonLoad.Image = global::cybero.ShellExtension.Composer.Properties.Resources.load;
            this.tbButtonLoad.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbButtonLoad.Name = "tbButtonLoad";
            this.tbButtonLoad.Size = new System.Drawing.Size(37, 35);
            this.tbButtonLoad.Text = "&Load";
            this.tbButtonLoad.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tbButtonLoad.ToolTipText = "Load a Shell Extension configuration from an external file.";
            this.tbButtonLoad.Click += new System.EventHandler(this.ToolbarButtonLoad_Click);
            // 
            // tbButtonSave
            // 
            this.tbButtonSave.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbButtonSaveSave,
            this.tbButtonSaveSaveAs});
            this.tbButtonSave.Image = global::cybero.ShellExtension.Composer.Properties.Resources.save;
            this.tbButtonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbButtonSave.Name = "tbButtonSave";
            this.tbButtonSave.Size = new System.Drawing.Size(47, 35);
            this.tbButtonSave.Text = "&Save";
            this.tbButtonSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tbButtonSave.ToolTipText = "Save current configuration.";
            this.tbButtonSave.ButtonClick += new System.EventHandler(this.ToolbarButtonSave_Click);
            // 
            // tbButtonSaveSave
            // 
            this.tbButtonSaveSave.Image = global::cybero.ShellExtension.Composer.Properties.Resources.save;
            this.tbButtonSaveSave.Name = "tbButtonSaveSave";
            this.tbButtonSaveSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.tbButtonSaveSave.Size = new System.Drawing.Size(189, 22);
            this.tbButtonSaveSave.Text = "&Save";
            this.tbButtonSaveSave.ToolTipText = "Save current configuration.";
            this.tbButtonSaveSave.Click += new System.EventHandler(this.ToolbarButtonSaveSave_Click);
            // 
            // tbButtonSaveSaveAs
            // 
            this.tbButtonSaveSaveAs.Image = global::cybero.ShellExtension.Composer.Properties.Resources.saveas;
            this.tbButtonSaveSaveAs.Name = "tbButtonSaveSaveAs";
            this.tbButtonSaveSaveAs.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) | System.Windows.Forms.Keys.S)));
            this.tbButtonSaveSaveAs.Size = new System.Drawing.Size(189, 22);
            this.tbButtonSaveSaveAs.Text = "Save &As ...";
            this.tbButtonSaveSaveAs.ToolTipText = "Save current configuration and choose a filename.";
            this.tbButtonSaveSaveAs.Click += new System.EventHandler(this.ToolbarButtonSaveSaveAs_Click);
            // 
            // tbButtonClose
            // 
            this.tbButtonClose.Image = global::cybero.ShellExtension.Composer.Properties.Resources.close;
            this.tbButtonClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbButtonClose.Name = "tbButtonClose";
            this.tbButtonClose.Size = new System.Drawing.Size(40, 35);
            this.tbButtonClose.Text = "&Close";
            this.tbButtonClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tbButtonClose.ToolTipText = "Close this configuration.";
            this.tbButtonClose.Click += new System.EventHandler(this.ToolbarButtonClose_Click);
            // 
            // tbSeparator2
            // 
            this.tbSeparator2.Name = "tbSeparator2";
            this.tbSeparator2.Size = new System.Drawing.Size(6, 38);
            // 
            // tbButtonNew
            // 
            this.tbButtonNew.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbButtonNewExtension,
            this.tbButtonNewMenuItem});
            this.tbButtonNew.Image = global::cybero.ShellExtension.Composer.Properties.Resources._new;
            this.tbButtonNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbButtonNew.Name = "tbButtonNew";
            this.tbButtonNew.Size = new System.Drawing.Size(47, 35);
            this.tbButtonNew.Text = "&New";
            this.tbButtonNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tbButtonNew.ToolTipText = "Create a new Shell Extension or add a new menu item.";
            this.tbButtonNew.ButtonClick += new System.EventHandler(this.ToolbarButtonNew_Click);
            // 
            // tbButtonNewExtension
            // 
            this.tbButtonNewExtension.Image = global::cybero.ShellExtension.Composer.Properties.Resources.extension;
            this.tbButtonNewExtension.Name = "tbButtonNewExtension";
            this.tbButtonNewExtension.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert)));
            this.tbButtonNewExtension.Size = new System.Drawing.Size(173, 22);
            this.tbButtonNewExtension.Text = "&Extension";
            this.tbButtonNewExtension.ToolTipText = "Create a new Shell Extension.";
            this.tbButtonNewExtension.Click += new System.EventHandler(this.ToolbarButtonNewExtension_Click);
            // 
            // tbButtonNewMenuItem
            // 
            this.tbButtonNewMenuItem.Image = global::cybero.ShellExtension.Composer.Properties.Resources.menuitem;
            this.tbButtonNewMenuItem.Name = "tbButtonNewMenuItem";
            this.tbButtonNewMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.tbButtonNewMenuItem.Size = new System.Drawing.Size(173, 22);
            this.tbButtonNewMenuItem.Text = "&Menu Item";
            this.tbButtonNewMenuItem.ToolTipText = "Add a new menu item.";
            this.tbButtonNewMenuItem.Click += new System.EventHandler(this.ToolbarButtonNewMenuItem_Click);
            // 
            // tbButtonEdit
            // 
            this.tbButtonEdit.Image = global::cybero.ShellExtension.Composer.Properties.Resources.edit;
            this.tbButtonEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbButtonEdit.Name = "tbButtonEdit";
            this.tbButtonEdit.Size = new System.Drawing.Size(31, 35);
            this.tbButtonEdit.Text = "&Edit";
            this.tbButtonEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tbButtonEdit.ToolTipText = "Edit currently selected menu item.";
            this.tbButtonEdit.Click += new System.EventHandler(this.ToolbarButtonEdit_Click);
            // 
            // tbButtonDelete
            // 
            this.tbButtonDelete.Image = global::cybero.ShellExtension.Composer.Properties.Resources.delete;
            this.tbButtonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbButtonDelete.Name = "tbButtonDelete";
            this.tbButtonDelete.Size = new System.Drawing.Size(44, 35);
            this.tbButtonDelete.Text = "&Delete";
            this.tbButtonDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tbButtonDelete.ToolTipText = "Remove all selected menu items or complete Shell Extension, if empty.";
            this.tbButtonDelete.Click += new System.EventHandler(this.ToolbarButtonDelete_Click);
            // 
            // tbSeparator3
            // 
            this.tbSeparator3.Name = "tbSeparator3";
            this.tbSeparator3.Size = new System.Drawing.Size(6, 38);
            // 
            // tbButtonImport
            // 
            this.tbButtonImport.Image = global::cybero.ShellExtension.Composer.Properties.Resources.import;
            this.tbButtonImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbButtonImport.Name = "tbButtonImport";
            this.tbButtonImport.Size = new System.Drawing.Size(47, 35);
            this.tbButtonImport.Text = "&Import";
            this.tbButtonImport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tbButtonImport.ToolTipText = "Import already existing Shell Extensions from the Registry.";
            this.tbButtonImport.Click += new System.EventHandler(this.ToolbarButtonImport_Click);
            // 
            // tbButtonRegister
            // 
            this.tbButtonRegister.Image = global::cybero.ShellExtension.Composer.Properties.Resources.register;
            this.tbButtonRegister.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbButtonRegister.Name = "tbButtonRegister";
            this.tbButtonRegister.Size = new System.Drawing.Size(53, 35);
            this.tbButtonRegister.Text = "&Register";
            this.tbButtonRegister.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tbButtonRegister.ToolTipText = "Write this Shell Extension configuration into the Registry.";
            this.tbButtonRegister.Click += new System.EventHandler(this.ToolbarButtonRegister_Click);
            // 
            // tbButtonUnregister
            // 
            this.tbButtonUnregister.Image = global::cybero.ShellExtension.Composer.Properties.Resources.unregister;
            this.tbButtonUnregister.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbButtonUnregister.Name = "tbButtonUnregister";
            this.tbButtonUnregister.Size = new System.Drawing.Size(65, 35);
            this.tbButtonUnregister.Text = "&Unregister";
            this.tbButtonUnregister.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tbButtonUnregister.ToolTipText = "Remove this Shell Extension configuration from the Registry.";
            this.tbButtonUnregister.Click += new System.EventHandler(this.ToolbarButtonUnregister_Click);
            // 
            // tbSeparator4
            // 
            this.tbSeparator4.Name = "tbSeparator4";
            this.tbSeparator4.Size = new System.Drawing.Size(6, 38);
            // 
            // tbButtonProperties
            // 
            this.tbButtonProperties.Image = global::cybero.ShellExtension.Composer.Properties.Resources.properties;
            this.tbButtonProperties.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbButtonProperties.Name = "tbButtonProperties";
            this.tbButtonProperties.Size = new System.Drawing.Size(64, 35);
            this.tbButtonProperties.Text = "&Properties";
            this.tbButtonProperties.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tbButtonProperties.ToolTipText = "Modify properties of this Shell Extension configuration.";
            this.tbButtonProperties.Click += new System.EventHandler(this.ToolbarButtonProperties_Click);
            // 
            // tbSeparator5
            // 
            this.tbSeparator5.Name = "tbSeparator5";
            this.tbSeparator5.Size = new System.Drawing.Size(6, 38);
            // 
            // tbButtonHelp
            // 
            this.tbButtonHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbButtonHelpHelp,
            this.tbButtonHelpAbout});
            this.tbButtonHelp.Image = global::cybero.ShellExtension.Composer.Properties.Resources.help;
            this.tbButtonHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbButtonHelp.Name = "tbButtonHelp";
            this.tbButtonHelp.Size = new System.Drawing.Size(48, 35);
            this.tbButtonHelp.Text = "&Help";
            this.tbButtonHelp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tbButtonHelp.ToolTipText = "About this application.";
            this.tbButtonHelp.ButtonClick += new System.EventHandler(this.ToolbarButtonHelp_Click);
            // 
            // tbButtonHelpHelp
            // 
            this.tbButtonHelpHelp.Image = global::cybero.ShellExtension.Composer.Properties.Resources.help;
            this.tbButtonHelpHelp.Name = "tbButtonHelpHelp";
            this.tbButtonHelpHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.tbButtonHelpHelp.Size = new System.Drawing.Size(130, 22);
            this.tbButtonHelpHelp.Text = "&Help ...";
            this.tbButtonHelpHelp.Click += new System.EventHandler(this.ToolbarButtonHelpHelp_Click);
            // 
            // tbButtonHelpAbout
            // 
            this.tbButtonHelpAbout.Image = global::cybero.ShellExtension.Composer.Properties.Resources.about;
            this.tbButtonHelpAbout.Name = "tbButtonHelpAbout";
            this.tbButtonHelpAbout.Size = new System.Drawing.Size(130, 22);
            this.tbButtonHelpAbout.Text = "&About ...";
            this.tbButtonHelpAbout.Click += new System.EventHandler(this.ToolbarButtonHelpAbout_Click);
            // 
            // sbMainForm
            // 
            this.sbMainForm.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sblCurrentFile});
            this.sbMainForm.Location = new System.Drawing.Point(0, 420);
            this.sbMainForm.Name = "sbMainForm";
            this.sbMainForm.ShowItemToolTips = true;
            this.sbMainForm.Size = new System.Drawing.Size(624, 22);
            this.sbMainForm.TabIndex = 2;
            // 
            // sblCurrentFile
            // 
            this.sblCurrentFile.Name = "sblCurrentFile";
            this.sblCurrentFile.Size = new System.Drawing.Size(22, 17);
            this.sblCurrentFile.Text = "???";
            this.sblCurrentFile.ToolTipText = "Hello World!";
            // 
            // panMainForm
            // 
            this.panMainForm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.panMainForm.Controls.Add(this.btnTestMenu);
            this.panMainForm.Controls.Add(this.btnListItemUp);
            this.panMainForm.Controls.Add(this.btnListItemDown);
            this.panMainForm.Controls.Add(this.lblMenuItems);
            this.panMainForm.Controls.Add(this.lstMenuItems);
            this.panMainForm.Controls.Add(this.grpGeneral);
            this.panMainForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMainForm.Location = new System.Drawing.Point(0, 38);
            this.panMainForm.Name = "panMainForm";
            this.panMainForm.Size = new System.Drawing.Size(624, 382);
            this.panMainForm.TabIndex = 0;
            // 
            // btnTestMenu
            // 
            this.btnTestMenu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTestMenu.Image = global::cybero.ShellExtension.Composer.Properties.Resources.extension;
            this.btnTestMenu.Location = new System.Drawing.Point(586, 110);
            this.btnTestMenu.Name = "btnTestMenu";
            this.btnTestMenu.Size = new System.Drawing.Size(26, 26);
            this.btnTestMenu.TabIndex = 4;
            this.ttMainForm.SetToolTip(this.btnTestMenu, "Test current menu.");
            this.btnTestMenu.UseVisualStyleBackColor = true;
            this.btnTestMenu.Click += new System.EventHandler(this.ButtonTestMenu_Click);
            // 
            // btnListItemUp
            // 
            this.btnListItemUp.Image = global::cybero.ShellExtension.Composer.Properties.Resources.up;
            this.btnListItemUp.Location = new System.Drawing.Point(99, 121);
            this.btnListItemUp.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.btnListItemUp.Name = "btnListItemUp";
            this.btnListItemUp.Size = new System.Drawing.Size(17, 17);
            this.btnListItemUp.TabIndex = 3;
            this.ttMainForm.SetToolTip(this.btnListItemUp, "Move up selected menu item.");
            this.btnListItemUp.UseVisualStyleBackColor = true;
            this.btnListItemUp.Click += new System.EventHandler(this.ButtonListItemUp_Click);
            // 
            // btnListItemDown
            // 
            this.btnListItemDown.Image = global::cybero.ShellExtension.Composer.Properties.Resources.down;
            this.btnListItemDown.Location = new System.Drawing.Point(80, 121);
            this.btnListItemDown.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.btnListItemDown.Name = "btnListItemDown";
            this.btnListItemDown.Size = new System.Drawing.Size(17, 17);
            this.btnListItemDown.TabIndex = 2;
            this.ttMainForm.SetToolTip(this.btnListItemDown, "Move down selected menu item.");
            this.btnListItemDown.UseVisualStyleBackColor = true;
            this.btnListItemDown.Click += new System.EventHandler(this.ButtonListItemDown_Click);
            // 
            // lblMenuItems
            // 
            this.lblMenuItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMenuItems.AutoSize = true;
            this.lblMenuItems.Location = new System.Drawing.Point(12, 123);
            this.lblMenuItems.Name = "lblMenuItems";
            this.lblMenuItems.Size = new System.Drawing.Size(62, 13);
            this.lblMenuItems.TabIndex = 1;
            this.lblMenuItems.Text = "Menu Items";
            // 
            // grpGeneral
            // 
            this.grpGeneral.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpGeneral.Controls.Add(this.tabHelper1);
            this.grpGeneral.Controls.Add(this.tabHelper2);
            this.grpGeneral.Location = new System.Drawing.Point(12, 12);
            this.grpGeneral.Name = "grpGeneral";
            this.grpGeneral.Size = new System.Drawing.Size(600, 92);
            this.grpGeneral.TabIndex = 0;
            this.grpGeneral.TabStop = false;
            this.grpGeneral.Text = "General";
            // 
            // tabHelper1
            // 
            this.tabHelper1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabHelper1.ColumnCount = 3;
            this.tabHelper1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tabHelper1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tabHelper1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tabHelper1.Controls.Add(this.panHelperLeft1, 0, 0);
            this.tabHelper1.Controls.Add(this.panHelperRight1, 2, 0);
            this.tabHelper1.Location = new System.Drawing.Point(6, 19);
            this.tabHelper1.Name = "tabHelper1";
            this.tabHelper1.RowCount = 1;
            this.tabHelper1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tabHelper1.Size = new System.Drawing.Size(588, 26);
            this.tabHelper1.TabIndex = 0;
            // 
            // panHelperLeft1
            // 
            this.panHelperLeft1.Controls.Add(this.btnClassIDAsName);
            this.panHelperLeft1.Controls.Add(this.cmbClassID);
            this.panHelperLeft1.Controls.Add(this.lblClassID);
            this.panHelperLeft1.Controls.Add(this.btnNewClassID);
            this.panHelperLeft1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panHelperLeft1.Location = new System.Drawing.Point(0, 0);
            this.panHelperLeft1.Margin = new System.Windows.Forms.Padding(0);
            this.panHelperLeft1.Name = "panHelperLeft1";
            this.panHelperLeft1.Size = new System.Drawing.Size(291, 26);
            this.panHelperLeft1.TabIndex = 0;
            // 
            // btnClassIDAsName
            // 
            this.btnClassIDAsName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClassIDAsName.Image = global::cybero.ShellExtension.Composer.Properties.Resources.go;
            this.btnClassIDAsName.Location = new System.Drawing.Point(266, 2);
            this.btnClassIDAsName.Margin = new System.Windows.Forms.Padding(1);
            this.btnClassIDAsName.Name = "btnClassIDAsName";
            this.btnClassIDAsName.Size = new System.Drawing.Size(26, 23);
            this.btnClassIDAsName.TabIndex = 3;
            this.ttMainForm.SetToolTip(this.btnClassIDAsName, "Use current Class ID as Shell Extension's name.");
            this.btnClassIDAsName.UseVisualStyleBackColor = true;
            this.btnClassIDAsName.Click += new System.EventHandler(this.ButtonClassIDAsName_Click);
            // 
            // cmbClassID
            // 
            this.cmbClassID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbClassID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbClassID.FormattingEnabled = true;
            this.cmbClassID.Location = new System.Drawing.Point(70, 3);
            this.cmbClassID.Margin = new System.Windows.Forms.Padding(1);
            this.cmbClassID.Name = "cmbClassID";
            this.cmbClassID.Size = new System.Drawing.Size(167, 21);
            this.cmbClassID.TabIndex = 1;
            this.ttMainForm.SetToolTip(this.cmbClassID, "The Class ID to be used to register this Shell Extension.");
            this.cmbClassID.SelectedIndexChanged += new System.EventHandler(this.ClassID_SelectedIndexChanged);
            // 
            // lblClassID
            // 
            this.lblClassID.AutoSize = true;
            this.lblClassID.Location = new System.Drawing.Point(0, 6);
            this.lblClassID.Name = "lblClassID";
            this.lblClassID.Size = new System.Drawing.Size(43, 13);
            this.lblClassID.TabIndex = 0;
            this.lblClassID.Text = "ClassID";
            this.lblClassID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnNewClassID
            // 
            this.btnNewClassID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNewClassID.Image = global::cybero.ShellExtension.Composer.Properties.Resources.renew;
            this.btnNewClassID.Location = new System.Drawing.Point(239, 2);
            this.btnNewClassID.Margin = new System.Windows.Forms.Padding(1);
            this.btnNewClassID.Name = "btnNewClassID";
            this.btnNewClassID.Size = new System.Drawing.Size(26, 23);
            this.btnNewClassID.TabIndex = 2;
            this.ttMainForm.SetToolTip(this.btnNewClassID, "Renew the Class ID to be used to register this Shell Extension.");
            this.btnNewClassID.UseVisualStyleBackColor = true;
            this.btnNewClassID.Click += new System.EventHandler(this.ButtonNewClassID_Click);
            // 
            // panHelperRight1
            // 
            this.panHelperRight1.Controls.Add(this.lblName);
            this.panHelperRight1.Controls.Add(this.txtName);
            this.panHelperRight1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panHelperRight1.Location = new System.Drawing.Point(297, 0);
            this.panHelperRight1.Margin = new System.Windows.Forms.Padding(0);
            this.panHelperRight1.Name = "panHelperRight1";
            this.panHelperRight1.Size = new System.Drawing.Size(291, 26);
            this.panHelperRight1.TabIndex = 1;
            // 
            // lblName
            // 
            this.lblName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(0, 6);
            this.lblName.Margin = new System.Windows.Forms.Padding(0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(35, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(70, 3);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(218, 20);
            this.txtName.TabIndex = 1;
            this.ttMainForm.SetToolTip(this.txtName, "The Name to be used to register this Shell Extension.");
            this.txtName.TextChanged += new System.EventHandler(this.NameBox_TextChanged);
            this.txtName.Validating += new System.ComponentModel.CancelEventHandler(this.NameBox_Validating);
            // 
            // tabHelper2
            // 
            this.tabHelper2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabHelper2.ColumnCount = 3;
            this.tabHelper2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tabHelper2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tabHelper2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tabHelper2.Controls.Add(this.panHelperLeft2, 0, 0);
            this.tabHelper2.Controls.Add(this.panHelperRight2, 2, 0);
            this.tabHelper2.Location = new System.Drawing.Point(6, 47);
            this.tabHelper2.Name = "tabHelper2";
            this.tabHelper2.RowCount = 1;
            this.tabHelper2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
            this.tabHelper2.Size = new System.Drawing.Size(588, 39);
            this.tabHelper2.TabIndex = 1;
            // 
            // panHelperLeft2
            // 
            this.panHelperLeft2.Controls.Add(this.lblDescription);
            this.panHelperLeft2.Controls.Add(this.txtDescription);
            this.panHelperLeft2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panHelperLeft2.Location = new System.Drawing.Point(0, 0);
            this.panHelperLeft2.Margin = new System.Windows.Forms.Padding(0);
            this.panHelperLeft2.Name = "panHelperLeft2";
            this.panHelperLeft2.Size = new System.Drawing.Size(291, 39);
            this.panHelperLeft2.TabIndex = 0;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(0, 6);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(60, 13);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = "Description";
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescription.Location = new System.Drawing.Point(70, 3);
            this.txtDescription.Margin = new System.Windows.Forms.Padding(3, 8, 3, 5);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDescription.Size = new System.Drawing.Size(221, 34);
            this.txtDescription.TabIndex = 1;
            this.ttMainForm.SetToolTip(this.txtDescription, "An optional text to describe this Shell Extension.");
            this.txtDescription.TextChanged += new System.EventHandler(this.DescriptionBox_TextChanged);
            // 
            // panHelperRight2
            // 
            this.panHelperRight2.Controls.Add(this.chkLocationsDrives);
            this.panHelperRight2.Controls.Add(this.chkLocationsFolders);
            this.panHelperRight2.Controls.Add(this.chkLocationsFiles);
            this.panHelperRight2.Controls.Add(this.lblLocations);
            this.panHelperRight2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panHelperRight2.Location = new System.Drawing.Point(297, 0);
            this.panHelperRight2.Margin = new System.Windows.Forms.Padding(0);
            this.panHelperRight2.Name = "panHelperRight2";
            this.panHelperRight2.Size = new System.Drawing.Size(291, 39);
            this.panHelperRight2.TabIndex = 1;
            // 
            // chkLocationsDrives
            // 
            this.chkLocationsDrives.Location = new System.Drawing.Point(210, 5);
            this.chkLocationsDrives.Name = "chkLocationsDrives";
            this.chkLocationsDrives.Size = new System.Drawing.Size(60, 17);
            this.chkLocationsDrives.TabIndex = 3;
            this.chkLocationsDrives.Text = "Drives";
            this.ttMainForm.SetToolTip(this.chkLocationsDrives, "This Shell Extension shall be available for all drives.");
            this.chkLocationsDrives.UseVisualStyleBackColor = true;
            this.chkLocationsDrives.CheckedChanged += new System.EventHandler(this.LocationsDrives_CheckedChanged);
            // 
            // chkLocationsFolders
            // 
            this.chkLocationsFolders.Location = new System.Drawing.Point(140, 5);
            this.chkLocationsFolders.Name = "chkLocationsFolders";
            this.chkLocationsFolders.Size = new System.Drawing.Size(60, 17);
            this.chkLocationsFolders.TabIndex = 2;
            this.chkLocationsFolders.Text = "Folders";
            this.ttMainForm.SetToolTip(this.chkLocationsFolders, "This Shell Extension shall be available for all folders.");
            this.chkLocationsFolders.UseVisualStyleBackColor = true;
            this.chkLocationsFolders.CheckedChanged += new System.EventHandler(this.LocationsFolders_CheckedChanged);
            // 
            // chkLocationsFiles
            // 
            this.chkLocationsFiles.Location = new System.Drawing.Point(70, 5);
            this.chkLocationsFiles.Name = "chkLocationsFiles";
            this.chkLocationsFiles.Size = new System.Drawing.Size(60, 17);
            this.chkLocationsFiles.TabIndex = 1;
            this.chkLocationsFiles.Text = "Files";
            this.ttMainForm.SetToolTip(this.chkLocationsFiles, "This Shell Extension shall be available for all file types.");
            this.chkLocationsFiles.UseVisualStyleBackColor = true;
            this.chkLocationsFiles.CheckedChanged += new System.EventHandler(this.LocationsFiles_CheckedChanged);
            // 
            // lblLocations
            // 
            this.lblLocations.AutoSize = true;
            this.lblLocations.Location = new System.Drawing.Point(0, 6);
            this.lblLocations.Margin = new System.Windows.Forms.Padding(0);
            this.lblLocations.Name = "lblLocations";
            this.lblLocations.Size = new System.Drawing.Size(53, 13);
            this.lblLocations.TabIndex = 0;
            this.lblLocations.Text = "Locations";
            // 
            // epMainForm
            // 
            this.epMainForm.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.epMainForm.ContainerControl = this;
            // 
            // lstMenuItems
            // 
            this.lstMenuItems.AllowColumnReorder = true;
            this.lstMenuItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstMenuItems.FullRowSelect = true;
            this.lstMenuItems.HideSelection = false;
            this.lstMenuItems.Location = new System.Drawing.Point(12, 139);
            this.lstMenuItems.Name = "lstMenuItems";
            this.lstMenuItems.Size = new System.Drawing.Size(600, 231);
            this.lstMenuItems.TabIndex = 5;
            this.lstMenuItems.UseCompatibleStateImageBehavior = false;
            this.lstMenuItems.View = System.Windows.Forms.View.Details;
            this.lstMenuItems.SelectedIndexChanged += new System.EventHandler(this.MenuItems_SelectedIndexChanged);
            this.lstMenuItems.DoubleClick += new System.EventHandler(this.MenuItems_DoubleClick);
            this.lstMenuItems.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MenuItems_KeyDown);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 442);
            this.Controls.Add(this.panMainForm);
            this.Controls.Add(this.tbMainForm);
            this.Controls.Add(this.sbMainForm);
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "MainForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Shell Extension Composer";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.tbMainForm.ResumeLayout(false);
            this.tbMainForm.PerformLayout();
            this.tbContext.ResumeLayout(false);
            this.sbMainForm.ResumeLayout(false);
            this.sbMainForm.PerformLayout();
            this.panMainForm.ResumeLayout(false);
            this.panMainForm.PerformLayout();
            this.grpGeneral.ResumeLayout(false);
            this.tabHelper1.ResumeLayout(false);
            this.panHelperLeft1.ResumeLayout(false);
            this.panHelperLeft1.PerformLayout();
            this.panHelperRight1.ResumeLayout(false);
            this.panHelperRight1.PerformLayout();
            this.tabHelper2.ResumeLayout(false);
            this.panHelperLeft2.ResumeLayout(false);
            this.panHelperLeft2.PerformLayout();
            this.panHelperRight2.ResumeLayout(false);
            this.panHelperRight2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.epMainForm)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip tbMainForm;
        private System.Windows.Forms.ToolStripButton tbButtonQuit;
        private System.Windows.Forms.ToolStripSeparator tbSeparator1;
        private System.Windows.Forms.ToolStripButton tbButtonLoad;
        private System.Windows.Forms.ToolStripSeparator tbSeparator3;
        private System.Windows.Forms.ToolStripButton tbButtonRegister;
        private System.Windows.Forms.ToolStripButton tbButtonUnregister;
        private System.Windows.Forms.ToolStripSeparator tbSeparator4;
        private System.Windows.Forms.ToolStripSeparator tbSeparator5;
        private System.Windows.Forms.ToolStripMenuItem tbContextShowText;
        private System.Windows.Forms.ToolStripMenuItem tbContextShowImage;
        private System.Windows.Forms.ContextMenuStrip tbContext;
        private System.Windows.Forms.ToolStripSeparator tbSeparator2;
        private System.Windows.Forms.ToolStripButton tbButtonEdit;
        private System.Windows.Forms.ToolStripButton tbButtonDelete;
        private System.Windows.Forms.ToolStripButton tbButtonImport;
        private System.Windows.Forms.StatusStrip sbMainForm;
        private System.Windows.Forms.ToolStripButton tbButtonProperties;
        private System.Windows.Forms.ToolStripButton tbButtonClose;
        private System.Windows.Forms.Panel panMainForm;
        private System.Windows.Forms.GroupBox grpGeneral;
        private System.Windows.Forms.TableLayoutPanel tabHelper1;
        private System.Windows.Forms.Panel panHelperLeft1;
        private System.Windows.Forms.ComboBox cmbClassID;
        private System.Windows.Forms.Label lblClassID;
        private System.Windows.Forms.Button btnNewClassID;
        private System.Windows.Forms.Panel panHelperRight1;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.TableLayoutPanel tabHelper2;
        private System.Windows.Forms.Panel panHelperLeft2;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Panel panHelperRight2;
        private System.Windows.Forms.CheckBox chkLocationsDrives;
        private System.Windows.Forms.CheckBox chkLocationsFolders;
        private System.Windows.Forms.CheckBox chkLocationsFiles;
        private System.Windows.Forms.Label lblLocations;
        private System.Windows.Forms.Label lblMenuItems;
        private MenuItemListView lstMenuItems;
        private System.Windows.Forms.ToolStripSplitButton tbButtonNew;
        private System.Windows.Forms.ToolStripMenuItem tbButtonNewExtension;
        private System.Windows.Forms.ToolStripMenuItem tbButtonNewMenuItem;
        private System.Windows.Forms.ToolStripSplitButton tbButtonSave;
        private System.Windows.Forms.ToolStripMenuItem tbButtonSaveSaveAs;
        private System.Windows.Forms.ToolStripMenuItem tbButtonSaveSave;
        private System.Windows.Forms.ErrorProvider epMainForm;
        private System.Windows.Forms.ToolTip ttMainForm;
        private System.Windows.Forms.Button btnClassIDAsName;
        private System.Windows.Forms.Button btnListItemDown;
        private System.Windows.Forms.Button btnListItemUp;
        private System.Windows.Forms.Button btnTestMenu;
        private System.Windows.Forms.ToolStripStatusLabel sblCurrentFile;
        private System.Windows.Forms.ToolStripSplitButton tbButtonHelp;
        private System.Windows.Forms.ToolStripMenuItem tbButtonHelpHelp;
        private System.Windows.Forms.ToolStripMenuItem tbButtonHelpAbout;
    }
}
