using System.Windows.Forms;

namespace SELDALIA.StellarResults.Client {
    partial class CalculatorForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components=null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing&&(components!=null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components=new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalculatorForm));
            m_DMSToDecimalGroupBox=new System.Windows.Forms.GroupBox();
            m_SecsTextBox1=new NumericUpDown();
            m_DecimalLabel1=new System.Windows.Forms.Label();
            m_MinsTextBox1=new NumericUpDown();
            m_DMSLabel1=new System.Windows.Forms.Label();
            m_DegsTextBox1=new NumericUpDown();
            m_CalculateDecimalFromDMSButton=new System.Windows.Forms.Button();
            m_DecimalTextBox1=new System.Windows.Forms.TextBox();
            m_SecsLabel1=new System.Windows.Forms.Label();
            m_MinsLabel1=new System.Windows.Forms.Label();
            m_DegsLabel1=new System.Windows.Forms.Label();
            m_DecimalToDMSGroupBox=new System.Windows.Forms.GroupBox();
            m_DecimalTextBox2=new NumericUpDown();
            m_DMSLabel2=new System.Windows.Forms.Label();
            m_SecsLabel2=new System.Windows.Forms.Label();
            m_DecimalLabel2=new System.Windows.Forms.Label();
            m_MinsLabel2=new System.Windows.Forms.Label();
            m_CalculateDMSFromDecimalButton=new System.Windows.Forms.Button();
            m_DegsLabel2=new System.Windows.Forms.Label();
            m_DegsTextBox2=new System.Windows.Forms.TextBox();
            m_SecsTextBox2=new System.Windows.Forms.TextBox();
            m_MinsTextBox2=new System.Windows.Forms.TextBox();
            m_TabControl=new System.Windows.Forms.TabControl();
            m_DMSTabPage=new System.Windows.Forms.TabPage();
            m_HMSTabPage=new System.Windows.Forms.TabPage();
            m_HMSToDecimalGroupBox=new System.Windows.Forms.GroupBox();
            m_SecsTextBox3=new NumericUpDown();
            m_DecimalLabel3=new System.Windows.Forms.Label();
            m_MinsTextBox3=new NumericUpDown();
            m_HMSLabel1=new System.Windows.Forms.Label();
            m_HrsTextBox1=new NumericUpDown();
            m_CalculateDecimalFromHMSButton=new System.Windows.Forms.Button();
            m_DecimalTextBox3=new System.Windows.Forms.TextBox();
            m_SecsLabel3=new System.Windows.Forms.Label();
            m_MinsLabel3=new System.Windows.Forms.Label();
            m_HrsLabel1=new System.Windows.Forms.Label();
            m_DecimalToHMSGroupBox=new System.Windows.Forms.GroupBox();
            m_DecimalTextBox4=new NumericUpDown();
            m_HMSLabel2=new System.Windows.Forms.Label();
            m_SecsLabel4=new System.Windows.Forms.Label();
            m_DecimalLabel4=new System.Windows.Forms.Label();
            m_MinsLabel4=new System.Windows.Forms.Label();
            m_CalculateHMSFromDecimalButton=new System.Windows.Forms.Button();
            m_HrsLabel2=new System.Windows.Forms.Label();
            m_HrsTextBox2=new System.Windows.Forms.TextBox();
            m_SecsTextBox4=new System.Windows.Forms.TextBox();
            m_MinsTextBox4=new System.Windows.Forms.TextBox();
            m_PropertyButtonPanel = new PELMEDEX.Windows.Forms.ButtonPanel.PropertyButtonPanel(this.components);
            this.m_ActionList = new PELMEDEX.ThirdParty.ActionList.ActionList(this.components);
            this.m_CalculateDecimalFromDMSAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
            this.m_CalculateDMSFromDecimalAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
            this.m_CalculateDecimalFromHMSAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
            this.m_CalculateHMSFromDecimalAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
            this.m_RealPosition = new PELMEDEX.Windows.Forms.RealPosition(this.components);
            m_DMSToDecimalGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(m_SecsTextBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_MinsTextBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_DegsTextBox1)).BeginInit();
            m_DecimalToDMSGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(m_DecimalTextBox2)).BeginInit();
            m_TabControl.SuspendLayout();
            m_DMSTabPage.SuspendLayout();
            m_HMSTabPage.SuspendLayout();
            m_HMSToDecimalGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(m_SecsTextBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_MinsTextBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_HrsTextBox1)).BeginInit();
            m_DecimalToHMSGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(m_DecimalTextBox4)).BeginInit();
            this.SuspendLayout();
            // 
            // m_DMSToDecimalGroupBox
            // 
            this.m_DMSToDecimalGroupBox.Controls.Add(this.m_SecsTextBox1);
            this.m_DMSToDecimalGroupBox.Controls.Add(this.m_DecimalLabel1);
            this.m_DMSToDecimalGroupBox.Controls.Add(this.m_MinsTextBox1);
            this.m_DMSToDecimalGroupBox.Controls.Add(this.m_DMSLabel1);
            this.m_DMSToDecimalGroupBox.Controls.Add(this.m_DegsTextBox1);
            this.m_DMSToDecimalGroupBox.Controls.Add(this.m_CalculateDecimalFromDMSButton);
            this.m_DMSToDecimalGroupBox.Controls.Add(this.m_DecimalTextBox1);
            this.m_DMSToDecimalGroupBox.Controls.Add(this.m_SecsLabel1);
            this.m_DMSToDecimalGroupBox.Controls.Add(this.m_MinsLabel1);
            this.m_DMSToDecimalGroupBox.Controls.Add(this.m_DegsLabel1);
            resources.ApplyResources(this.m_DMSToDecimalGroupBox, "m_DMSToDecimalGroupBox");
            this.m_DMSToDecimalGroupBox.Name = "m_DMSToDecimalGroupBox";
            this.m_DMSToDecimalGroupBox.TabStop = false;
            // 
            // m_SecsTextBox1
            // 
            resources.ApplyResources(this.m_SecsTextBox1, "m_SecsTextBox1");
            this.m_SecsTextBox1.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.m_SecsTextBox1.Name = "m_SecsTextBox1";
            // 
            // m_DecimalLabel1
            // 
            resources.ApplyResources(this.m_DecimalLabel1, "m_DecimalLabel1");
            this.m_DecimalLabel1.Name = "m_DecimalLabel1";
            // 
            // m_MinsTextBox1
            // 
            resources.ApplyResources(this.m_MinsTextBox1, "m_MinsTextBox1");
            this.m_MinsTextBox1.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.m_MinsTextBox1.Name = "m_MinsTextBox1";
            // 
            // m_DMSLabel1
            // 
            resources.ApplyResources(this.m_DMSLabel1, "m_DMSLabel1");
            this.m_DMSLabel1.Name = "m_DMSLabel1";
            // 
            // m_DegsTextBox1
            // 
            resources.ApplyResources(this.m_DegsTextBox1, "m_DegsTextBox1");
            this.m_DegsTextBox1.Maximum = new decimal(new int[] {
            359,
            0,
            0,
            0});
            this.m_DegsTextBox1.Minimum = new decimal(new int[] {
            359,
            0,
            0,
            -2147483648});
            this.m_DegsTextBox1.Name = "m_DegsTextBox1";
            // 
            // m_CalculateDecimalFromDMSButton
            // 
            this.m_ActionList.SetAction(this.m_CalculateDecimalFromDMSButton, this.m_CalculateDecimalFromDMSAction);
            resources.ApplyResources(this.m_CalculateDecimalFromDMSButton, "m_CalculateDecimalFromDMSButton");
            this.m_CalculateDecimalFromDMSButton.Name = "m_CalculateDecimalFromDMSButton";
            this.m_CalculateDecimalFromDMSButton.UseVisualStyleBackColor = true;
            // 
            // m_DecimalTextBox1
            // 
            resources.ApplyResources(this.m_DecimalTextBox1, "m_DecimalTextBox1");
            this.m_DecimalTextBox1.Name = "m_DecimalTextBox1";
            this.m_DecimalTextBox1.ReadOnly = true;
            // 
            // m_SecsLabel1
            // 
            resources.ApplyResources(this.m_SecsLabel1, "m_SecsLabel1");
            this.m_SecsLabel1.Name = "m_SecsLabel1";
            // 
            // m_MinsLabel1
            // 
            resources.ApplyResources(this.m_MinsLabel1, "m_MinsLabel1");
            this.m_MinsLabel1.Name = "m_MinsLabel1";
            // 
            // m_DegsLabel1
            // 
            resources.ApplyResources(this.m_DegsLabel1, "m_DegsLabel1");
            this.m_DegsLabel1.Name = "m_DegsLabel1";
            // 
            // m_DecimalToDMSGroupBox
            // 
            this.m_DecimalToDMSGroupBox.Controls.Add(this.m_DecimalTextBox2);
            this.m_DecimalToDMSGroupBox.Controls.Add(this.m_DMSLabel2);
            this.m_DecimalToDMSGroupBox.Controls.Add(this.m_SecsLabel2);
            this.m_DecimalToDMSGroupBox.Controls.Add(this.m_DecimalLabel2);
            this.m_DecimalToDMSGroupBox.Controls.Add(this.m_MinsLabel2);
            this.m_DecimalToDMSGroupBox.Controls.Add(this.m_CalculateDMSFromDecimalButton);
            this.m_DecimalToDMSGroupBox.Controls.Add(this.m_DegsLabel2);
            this.m_DecimalToDMSGroupBox.Controls.Add(this.m_DegsTextBox2);
            this.m_DecimalToDMSGroupBox.Controls.Add(this.m_SecsTextBox2);
            this.m_DecimalToDMSGroupBox.Controls.Add(this.m_MinsTextBox2);
            resources.ApplyResources(this.m_DecimalToDMSGroupBox, "m_DecimalToDMSGroupBox");
            this.m_DecimalToDMSGroupBox.Name = "m_DecimalToDMSGroupBox";
            this.m_DecimalToDMSGroupBox.TabStop = false;
            // 
            // m_DecimalTextBox2
            // 
            this.m_DecimalTextBox2.DecimalPlaces = 6;
            resources.ApplyResources(this.m_DecimalTextBox2, "m_DecimalTextBox2");
            this.m_DecimalTextBox2.Maximum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            0});
            this.m_DecimalTextBox2.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            this.m_DecimalTextBox2.Name = "m_DecimalTextBox2";
            // 
            // m_DMSLabel2
            // 
            resources.ApplyResources(this.m_DMSLabel2, "m_DMSLabel2");
            this.m_DMSLabel2.Name = "m_DMSLabel2";
            // 
            // m_SecsLabel2
            // 
            resources.ApplyResources(this.m_SecsLabel2, "m_SecsLabel2");
            this.m_SecsLabel2.Name = "m_SecsLabel2";
            // 
            // m_DecimalLabel2
            // 
            resources.ApplyResources(this.m_DecimalLabel2, "m_DecimalLabel2");
            this.m_DecimalLabel2.Name = "m_DecimalLabel2";
            // 
            // m_MinsLabel2
            // 
            resources.ApplyResources(this.m_MinsLabel2, "m_MinsLabel2");
            this.m_MinsLabel2.Name = "m_MinsLabel2";
            // 
            // m_CalculateDMSFromDecimalButton
            // 
            this.m_ActionList.SetAction(this.m_CalculateDMSFromDecimalButton, this.m_CalculateDMSFromDecimalAction);
            resources.ApplyResources(this.m_CalculateDMSFromDecimalButton, "m_CalculateDMSFromDecimalButton");
            this.m_CalculateDMSFromDecimalButton.Name = "m_CalculateDMSFromDecimalButton";
            this.m_CalculateDMSFromDecimalButton.UseVisualStyleBackColor = true;
            // 
            // m_DegsLabel2
            // 
            resources.ApplyResources(this.m_DegsLabel2, "m_DegsLabel2");
            this.m_DegsLabel2.Name = "m_DegsLabel2";
            // 
            // m_DegsTextBox2
            // 
            resources.ApplyResources(this.m_DegsTextBox2, "m_DegsTextBox2");
            this.m_DegsTextBox2.Name = "m_DegsTextBox2";
            this.m_DegsTextBox2.ReadOnly = true;
            // 
            // m_SecsTextBox2
            // 
            resources.ApplyResources(this.m_SecsTextBox2, "m_SecsTextBox2");
            this.m_SecsTextBox2.Name = "m_SecsTextBox2";
            this.m_SecsTextBox2.ReadOnly = true;
            // 
            // m_MinsTextBox2
            // 
            resources.ApplyResources(this.m_MinsTextBox2, "m_MinsTextBox2");
            this.m_MinsTextBox2.Name = "m_MinsTextBox2";
            this.m_MinsTextBox2.ReadOnly = true;
            // 
            // m_TabControl
            // 
            this.m_TabControl.Controls.Add(this.m_DMSTabPage);
            this.m_TabControl.Controls.Add(this.m_HMSTabPage);
            resources.ApplyResources(this.m_TabControl, "m_TabControl");
            this.m_TabControl.Name = "m_TabControl";
            this.m_TabControl.SelectedIndex = 0;
            // 
            // m_DMSTabPage
            // 
            this.m_DMSTabPage.Controls.Add(this.m_DMSToDecimalGroupBox);
            this.m_DMSTabPage.Controls.Add(this.m_DecimalToDMSGroupBox);
            resources.ApplyResources(this.m_DMSTabPage, "m_DMSTabPage");
            this.m_DMSTabPage.Name = "m_DMSTabPage";
            this.m_DMSTabPage.UseVisualStyleBackColor = true;
            // 
            // m_HMSTabPage
            // 
            this.m_HMSTabPage.Controls.Add(this.m_HMSToDecimalGroupBox);
            this.m_HMSTabPage.Controls.Add(this.m_DecimalToHMSGroupBox);
            resources.ApplyResources(this.m_HMSTabPage, "m_HMSTabPage");
            this.m_HMSTabPage.Name = "m_HMSTabPage";
            this.m_HMSTabPage.UseVisualStyleBackColor = true;
            // 
            // m_HMSToDecimalGroupBox
            // 
            this.m_HMSToDecimalGroupBox.Controls.Add(this.m_SecsTextBox3);
            this.m_HMSToDecimalGroupBox.Controls.Add(this.m_DecimalLabel3);
            this.m_HMSToDecimalGroupBox.Controls.Add(this.m_MinsTextBox3);
            this.m_HMSToDecimalGroupBox.Controls.Add(this.m_HMSLabel1);
            this.m_HMSToDecimalGroupBox.Controls.Add(this.m_HrsTextBox1);
            this.m_HMSToDecimalGroupBox.Controls.Add(this.m_CalculateDecimalFromHMSButton);
            this.m_HMSToDecimalGroupBox.Controls.Add(this.m_DecimalTextBox3);
            this.m_HMSToDecimalGroupBox.Controls.Add(this.m_SecsLabel3);
            this.m_HMSToDecimalGroupBox.Controls.Add(this.m_MinsLabel3);
            this.m_HMSToDecimalGroupBox.Controls.Add(this.m_HrsLabel1);
            resources.ApplyResources(this.m_HMSToDecimalGroupBox, "m_HMSToDecimalGroupBox");
            this.m_HMSToDecimalGroupBox.Name = "m_HMSToDecimalGroupBox";
            this.m_HMSToDecimalGroupBox.TabStop = false;
            // 
            // m_SecsTextBox3
            // 
            resources.ApplyResources(this.m_SecsTextBox3, "m_SecsTextBox3");
            this.m_SecsTextBox3.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.m_SecsTextBox3.Name = "m_SecsTextBox3";
            // 
            // m_DecimalLabel3
            // 
            resources.ApplyResources(this.m_DecimalLabel3, "m_DecimalLabel3");
            this.m_DecimalLabel3.Name = "m_DecimalLabel3";
            // 
            // m_MinsTextBox3
            // 
            resources.ApplyResources(this.m_MinsTextBox3, "m_MinsTextBox3");
            this.m_MinsTextBox3.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.m_MinsTextBox3.Name = "m_MinsTextBox3";
            // 
            // m_HMSLabel1
            // 
            resources.ApplyResources(this.m_HMSLabel1, "m_HMSLabel1");
            this.m_HMSLabel1.Name = "m_HMSLabel1";
            // 
            // m_HrsTextBox1
            // 
            resources.ApplyResources(this.m_HrsTextBox1, "m_HrsTextBox1");
            this.m_HrsTextBox1.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.m_HrsTextBox1.Minimum = new decimal(new int[] {
            23,
            0,
            0,
            -2147483648});
            this.m_HrsTextBox1.Name = "m_HrsTextBox1";
            // 
            // m_CalculateDecimalFromHMSButton
            // 
            this.m_ActionList.SetAction(this.m_CalculateDecimalFromHMSButton, this.m_CalculateDecimalFromHMSAction);
            resources.ApplyResources(this.m_CalculateDecimalFromHMSButton, "m_CalculateDecimalFromHMSButton");
            this.m_CalculateDecimalFromHMSButton.Name = "m_CalculateDecimalFromHMSButton";
            this.m_CalculateDecimalFromHMSButton.UseVisualStyleBackColor = true;
            // 
            // m_DecimalTextBox3
            // 
            resources.ApplyResources(this.m_DecimalTextBox3, "m_DecimalTextBox3");
            this.m_DecimalTextBox3.Name = "m_DecimalTextBox3";
            this.m_DecimalTextBox3.ReadOnly = true;
            // 
            // m_SecsLabel3
            // 
            resources.ApplyResources(this.m_SecsLabel3, "m_SecsLabel3");
            this.m_SecsLabel3.Name = "m_SecsLabel3";
            // 
            // m_MinsLabel3
            // 
            resources.ApplyResources(this.m_MinsLabel3, "m_MinsLabel3");
            this.m_MinsLabel3.Name = "m_MinsLabel3";
            // 
            // m_HrsLabel1
            // 
            resources.ApplyResources(this.m_HrsLabel1, "m_HrsLabel1");
            this.m_HrsLabel1.Name = "m_HrsLabel1";
            // 
            // m_DecimalToHMSGroupBox
            // 
            this.m_DecimalToHMSGroupBox.Controls.Add(this.m_DecimalTextBox4);
            this.m_DecimalToHMSGroupBox.Controls.Add(this.m_HMSLabel2);
            this.m_DecimalToHMSGroupBox.Controls.Add(this.m_SecsLabel4);
            this.m_DecimalToHMSGroupBox.Controls.Add(this.m_DecimalLabel4);
            this.m_DecimalToHMSGroupBox.Controls.Add(this.m_MinsLabel4);
            this.m_DecimalToHMSGroupBox.Controls.Add(this.m_CalculateHMSFromDecimalButton);
            this.m_DecimalToHMSGroupBox.Controls.Add(this.m_HrsLabel2);
            this.m_DecimalToHMSGroupBox.Controls.Add(this.m_HrsTextBox2);
            this.m_DecimalToHMSGroupBox.Controls.Add(this.m_SecsTextBox4);
            this.m_DecimalToHMSGroupBox.Controls.Add(this.m_MinsTextBox4);
            resources.ApplyResources(this.m_DecimalToHMSGroupBox, "m_DecimalToHMSGroupBox");
            this.m_DecimalToHMSGroupBox.Name = "m_DecimalToHMSGroupBox";
            this.m_DecimalToHMSGroupBox.TabStop = false;
            // 
            // m_DecimalTextBox4
            // 
            this.m_DecimalTextBox4.DecimalPlaces = 6;
            resources.ApplyResources(this.m_DecimalTextBox4, "m_DecimalTextBox4");
            this.m_DecimalTextBox4.Maximum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            0});
            this.m_DecimalTextBox4.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            this.m_DecimalTextBox4.Name = "m_DecimalTextBox4";
            // 
            // m_HMSLabel2
            // 
            resources.ApplyResources(this.m_HMSLabel2, "m_HMSLabel2");
            this.m_HMSLabel2.Name = "m_HMSLabel2";
            // 
            // m_SecsLabel4
            // 
            resources.ApplyResources(this.m_SecsLabel4, "m_SecsLabel4");
            this.m_SecsLabel4.Name = "m_SecsLabel4";
            // 
            // m_DecimalLabel4
            // 
            resources.ApplyResources(this.m_DecimalLabel4, "m_DecimalLabel4");
            this.m_DecimalLabel4.Name = "m_DecimalLabel4";
            // 
            // m_MinsLabel4
            // 
            resources.ApplyResources(this.m_MinsLabel4, "m_MinsLabel4");
            this.m_MinsLabel4.Name = "m_MinsLabel4";
            // 
            // m_CalculateHMSFromDecimalButton
            // 
            this.m_ActionList.SetAction(this.m_CalculateHMSFromDecimalButton, this.m_CalculateHMSFromDecimalAction);
            resources.ApplyResources(this.m_CalculateHMSFromDecimalButton, "m_CalculateHMSFromDecimalButton");
            this.m_CalculateHMSFromDecimalButton.Name = "m_CalculateHMSFromDecimalButton";
            this.m_CalculateHMSFromDecimalButton.UseVisualStyleBackColor = true;
            // 
            // m_HrsLabel2
            // 
            resources.ApplyResources(this.m_HrsLabel2, "m_HrsLabel2");
            this.m_HrsLabel2.Name = "m_HrsLabel2";
            // 
            // m_HrsTextBox2
            // 
            resources.ApplyResources(this.m_HrsTextBox2, "m_HrsTextBox2");
            this.m_HrsTextBox2.Name = "m_HrsTextBox2";
            this.m_HrsTextBox2.ReadOnly = true;
            // 
            // m_SecsTextBox4
            // 
            resources.ApplyResources(this.m_SecsTextBox4, "m_SecsTextBox4");
            this.m_SecsTextBox4.Name = "m_SecsTextBox4";
            this.m_SecsTextBox4.ReadOnly = true;
            // 
            // m_MinsTextBox4
            // 
            resources.ApplyResources(this.m_MinsTextBox4, "m_MinsTextBox4");
            this.m_MinsTextBox4.Name = "m_MinsTextBox4";
            this.m_MinsTextBox4.ReadOnly = true;
            // 
            // m_PropertyButtonPanel
            // 
            this.m_PropertyButtonPanel.AdvancedMenu = null;
            resources.ApplyResources(this.m_PropertyButtonPanel, "m_PropertyButtonPanel");
            this.m_PropertyButtonPanel.Message = "";
            this.m_PropertyButtonPanel.Name = "m_PropertyButtonPanel";
            this.m_PropertyButtonPanel.ShowAdvanced = false;
            this.m_PropertyButtonPanel.ShowApply = false;
            this.m_PropertyButtonPanel.ShowCancel = false;
            this.m_PropertyButtonPanel.ShowDivider = false;
            this.m_PropertyButtonPanel.ShowHelp = false;
            this.m_PropertyButtonPanel.ShowOK = true;
            // 
            // m_ActionList
            // 
            this.m_ActionList.Actions.AddRange(new PELMEDEX.ThirdParty.ActionList.Action[] {
            this.m_CalculateDMSFromDecimalAction,
            this.m_CalculateHMSFromDecimalAction,
            this.m_CalculateDecimalFromDMSAction,
            this.m_CalculateDecimalFromHMSAction});
            this.m_ActionList.ImageList = null;
            this.m_ActionList.ShowTextOnToolBar = false;
            this.m_ActionList.Tag = null;
            // 
            // m_CalculateDecimalFromDMSAction
            // 
            this.m_CalculateDecimalFromDMSAction.Checked = false;
            this.m_CalculateDecimalFromDMSAction.Enabled = true;
            this.m_CalculateDecimalFromDMSAction.Hint = null;
            this.m_CalculateDecimalFromDMSAction.Icon = null;
            this.m_CalculateDecimalFromDMSAction.InternalName = "";
            this.m_CalculateDecimalFromDMSAction.Permission = "";
            this.m_CalculateDecimalFromDMSAction.Shortcut = System.Windows.Forms.Shortcut.None;
            this.m_CalculateDecimalFromDMSAction.Tag = null;
            resources.ApplyResources(this.m_CalculateDecimalFromDMSAction, "m_CalculateDecimalFromDMSAction");
            this.m_CalculateDecimalFromDMSAction.Tooltip = null;
            this.m_CalculateDecimalFromDMSAction.Visible = true;
            this.m_CalculateDecimalFromDMSAction.Execute += new System.EventHandler(this.m_CalculateDecimalFromDMSAction_Execute);
            // 
            // m_CalculateDMSFromDecimalAction
            // 
            this.m_CalculateDMSFromDecimalAction.Checked = false;
            this.m_CalculateDMSFromDecimalAction.Enabled = true;
            this.m_CalculateDMSFromDecimalAction.Hint = null;
            this.m_CalculateDMSFromDecimalAction.Icon = null;
            this.m_CalculateDMSFromDecimalAction.InternalName = "";
            this.m_CalculateDMSFromDecimalAction.Permission = "";
            this.m_CalculateDMSFromDecimalAction.Shortcut = System.Windows.Forms.Shortcut.None;
            this.m_CalculateDMSFromDecimalAction.Tag = null;
            resources.ApplyResources(this.m_CalculateDMSFromDecimalAction, "m_CalculateDMSFromDecimalAction");
            this.m_CalculateDMSFromDecimalAction.Tooltip = null;
            this.m_CalculateDMSFromDecimalAction.Visible = true;
            this.m_CalculateDMSFromDecimalAction.Execute += new System.EventHandler(this.m_CalculateDMSFromDecimalAction_Execute);
            // 
            // m_CalculateDecimalFromHMSAction
            // 
            this.m_CalculateDecimalFromHMSAction.Checked = false;
            this.m_CalculateDecimalFromHMSAction.Enabled = true;
            this.m_CalculateDecimalFromHMSAction.Hint = null;
            this.m_CalculateDecimalFromHMSAction.Icon = null;
            this.m_CalculateDecimalFromHMSAction.InternalName = "";
            this.m_CalculateDecimalFromHMSAction.Permission = "";
            this.m_CalculateDecimalFromHMSAction.Shortcut = System.Windows.Forms.Shortcut.None;
            this.m_CalculateDecimalFromHMSAction.Tag = null;
            resources.ApplyResources(this.m_CalculateDecimalFromHMSAction, "m_CalculateDecimalFromHMSAction");
            this.m_CalculateDecimalFromHMSAction.Tooltip = null;
            this.m_CalculateDecimalFromHMSAction.Visible = true;
            this.m_CalculateDecimalFromHMSAction.Execute += new System.EventHandler(this.m_CalculateDecimalFromHMSAction_Execute);
            // 
            // m_CalculateHMSFromDecimalAction
            // 
            this.m_CalculateHMSFromDecimalAction.Checked = false;
            this.m_CalculateHMSFromDecimalAction.Enabled = true;
            this.m_CalculateHMSFromDecimalAction.Hint = null;
            this.m_CalculateHMSFromDecimalAction.Icon = null;
            this.m_CalculateHMSFromDecimalAction.InternalName = "";
            this.m_CalculateHMSFromDecimalAction.Permission = "";
            this.m_CalculateHMSFromDecimalAction.Shortcut = System.Windows.Forms.Shortcut.None;
            this.m_CalculateHMSFromDecimalAction.Tag = null;
            resources.ApplyResources(this.m_CalculateHMSFromDecimalAction, "m_CalculateHMSFromDecimalAction");
            this.m_CalculateHMSFromDecimalAction.Tooltip = null;
            this.m_CalculateHMSFromDecimalAction.Visible = true;
            this.m_CalculateHMSFromDecimalAction.Execute += new System.EventHandler(this.m_CalculateHMSFromDecimalAction_Execute);
            // 
            // m_RealPosition
            // 
            this.m_RealPosition.Parent = this;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_TabControl);
            this.Controls.Add(this.m_PropertyButtonPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "CalculatorForm";
            this.m_RealPosition.SetRestoreLocation(this, true);
            m_DMSToDecimalGroupBox.ResumeLayout(false);
            m_DMSToDecimalGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(m_SecsTextBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_MinsTextBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_DegsTextBox1)).EndInit();
            m_DecimalToDMSGroupBox.ResumeLayout(false);
            m_DecimalToDMSGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(m_DecimalTextBox2)).EndInit();
            m_TabControl.ResumeLayout(false);
            m_DMSTabPage.ResumeLayout(false);
            m_HMSTabPage.ResumeLayout(false);
            m_HMSToDecimalGroupBox.ResumeLayout(false);
            m_HMSToDecimalGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(m_SecsTextBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_MinsTextBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_HrsTextBox1)).EndInit();
            m_DecimalToHMSGroupBox.ResumeLayout(false);
            m_DecimalToHMSGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(m_DecimalTextBox4)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private GroupBox m_DMSToDecimalGroupBox;
        private Button m_CalculateDecimalFromDMSButton;
        private TextBox m_DecimalTextBox1;
        private Label m_SecsLabel1;
        private Label m_MinsLabel1;
        private Label m_DegsLabel1;
        private PELMEDEX.ThirdParty.ActionList.Action m_CalculateDecimalFromDMSAction;
        private Label m_DecimalLabel1;
        private Label m_DMSLabel1;
        private GroupBox m_DecimalToDMSGroupBox;
        private Label m_DMSLabel2;
        private Label m_SecsLabel2;
        private Label m_DecimalLabel2;
        private Label m_MinsLabel2;
        private Button m_CalculateDMSFromDecimalButton;
        private Label m_DegsLabel2;
        private PELMEDEX.ThirdParty.ActionList.Action m_CalculateDMSFromDecimalAction;
        private TextBox m_DegsTextBox2;
        private TextBox m_SecsTextBox2;
        private TextBox m_MinsTextBox2;
        private NumericUpDown m_SecsTextBox1;
        private NumericUpDown m_MinsTextBox1;
        private NumericUpDown m_DegsTextBox1;
        private NumericUpDown m_DecimalTextBox2;
        private TabControl m_TabControl;
        private TabPage m_DMSTabPage;
        private TabPage m_HMSTabPage;
        private GroupBox m_HMSToDecimalGroupBox;
        private NumericUpDown m_SecsTextBox3;
        private Label m_DecimalLabel3;
        private NumericUpDown m_MinsTextBox3;
        private Label m_HMSLabel1;
        private NumericUpDown m_HrsTextBox1;
        private Button m_CalculateDecimalFromHMSButton;
        private TextBox m_DecimalTextBox3;
        private Label m_SecsLabel3;
        private Label m_MinsLabel3;
        private Label m_HrsLabel1;
        private PELMEDEX.ThirdParty.ActionList.Action m_CalculateDecimalFromHMSAction;
        private GroupBox m_DecimalToHMSGroupBox;
        private NumericUpDown m_DecimalTextBox4;
        private Label m_HMSLabel2;
        private Label m_SecsLabel4;
        private Label m_DecimalLabel4;
        private Label m_MinsLabel4;
        private Button m_CalculateHMSFromDecimalButton;
        private Label m_HrsLabel2;
        private TextBox m_HrsTextBox2;
        private TextBox m_SecsTextBox4;
        private TextBox m_MinsTextBox4;
        private PELMEDEX.ThirdParty.ActionList.Action m_CalculateHMSFromDecimalAction;
        private PELMEDEX.Windows.Forms.ButtonPanel.PropertyButtonPanel m_PropertyButtonPanel;
        private PELMEDEX.ThirdParty.ActionList.ActionList m_ActionList;
        private PELMEDEX.Windows.Forms.RealPosition m_RealPosition;
    }
}
