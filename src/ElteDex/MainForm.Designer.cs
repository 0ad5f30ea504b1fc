namespace ElteDex
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.buttonSelect = new System.Windows.Forms.Button();
            this.buttonParse = new System.Windows.Forms.Button();
            this.textFilePath = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelPath = new System.Windows.Forms.Label();
            this.buttonImport = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.checkCreateParents = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkCreateTeacher = new System.Windows.Forms.CheckBox();
            this.checkCreateStudents = new System.Windows.Forms.CheckBox();
            this.tableLayoutMain = new System.Windows.Forms.TableLayoutPanel();
            this.checkKeepClasses = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.groupTeacherGroup = new System.Windows.Forms.GroupBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.textTeacherGroupExisting = new System.Windows.Forms.ComboBox();
            this.radioTeacherGroupExisting = new System.Windows.Forms.RadioButton();
            this.textTeacherGroupNew = new System.Windows.Forms.TextBox();
            this.radioTeacherGroupNew = new System.Windows.Forms.RadioButton();
            this.radioTeacherGroupNo = new System.Windows.Forms.RadioButton();
            this.labelTeacherGroup = new System.Windows.Forms.Label();
            this.comboTeacherConvention = new System.Windows.Forms.ComboBox();
            this.comboStudentConvention = new System.Windows.Forms.ComboBox();
            this.labelDataprotect = new System.Windows.Forms.Label();
            this.textDomain = new System.Windows.Forms.ComboBox();
            this.groupClassesGroup = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioClassNone = new System.Windows.Forms.RadioButton();
            this.radioClassInactive = new System.Windows.Forms.RadioButton();
            this.radioClassCreate = new System.Windows.Forms.RadioButton();
            this.groupParentsGroup = new System.Windows.Forms.GroupBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.radioParentsStudentsClass = new System.Windows.Forms.RadioButton();
            this.radioParentsGroupNone = new System.Windows.Forms.RadioButton();
            this.radioParentsGroupInactive = new System.Windows.Forms.RadioButton();
            this.radioParentsGroupCreate = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.checkShortenFirstname = new System.Windows.Forms.CheckBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.hilfeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.abmeldenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.versionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSimpleVersion = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemExtendedVersion = new System.Windows.Forms.ToolStripMenuItem();
            this.einstellungenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportSettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importSettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelVersion = new System.Windows.Forms.Label();
            this.tableLayoutLight = new System.Windows.Forms.TableLayoutPanel();
            this.checkKeepClasses2 = new System.Windows.Forms.CheckBox();
            this.buttonParse2 = new System.Windows.Forms.Button();
            this.buttonImport2 = new System.Windows.Forms.Button();
            this.labelDataprotect2 = new System.Windows.Forms.Label();
            this.tableLayoutMain.SuspendLayout();
            this.groupTeacherGroup.SuspendLayout();
            this.panel4.SuspendLayout();
            this.groupClassesGroup.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupParentsGroup.SuspendLayout();
            this.panel3.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.tableLayoutLight.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonSelect
            // 
            this.buttonSelect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(241)))), ((int)(((byte)(242)))));
            this.buttonSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSelect.ForeColor = System.Drawing.Color.Black;
            this.buttonSelect.Location = new System.Drawing.Point(733, 2);
            this.buttonSelect.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(40, 25);
            this.buttonSelect.TabIndex = 1;
            this.buttonSelect.Text = "...";
            this.buttonSelect.UseVisualStyleBackColor = false;
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // buttonParse
            // 
            this.buttonParse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(126)))), ((int)(((byte)(51)))));
            this.tableLayoutMain.SetColumnSpan(this.buttonParse, 3);
            this.buttonParse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonParse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonParse.ForeColor = System.Drawing.Color.White;
            this.buttonParse.Location = new System.Drawing.Point(253, 662);
            this.buttonParse.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonParse.Name = "buttonParse";
            this.buttonParse.Size = new System.Drawing.Size(234, 26);
            this.buttonParse.TabIndex = 3;
            this.buttonParse.Text = "Testen";
            this.buttonParse.UseVisualStyleBackColor = false;
            this.buttonParse.Click += new System.EventHandler(this.buttonParse_Click);
            // 
            // textFilePath
            // 
            this.tableLayoutMain.SetColumnSpan(this.textFilePath, 6);
            this.textFilePath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textFilePath.Location = new System.Drawing.Point(253, 2);
            this.textFilePath.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textFilePath.Name = "textFilePath";
            this.textFilePath.Size = new System.Drawing.Size(474, 22);
            this.textFilePath.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(55, 81);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(0, 0);
            this.panel1.TabIndex = 6;
            // 
            // labelPath
            // 
            this.labelPath.AutoSize = true;
            this.labelPath.Location = new System.Drawing.Point(3, 5);
            this.labelPath.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new System.Drawing.Size(163, 16);
            this.labelPath.TabIndex = 8;
            this.labelPath.Text = "Datei zum Import/Abgleich";
            // 
            // buttonImport
            // 
            this.buttonImport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(126)))), ((int)(((byte)(51)))));
            this.tableLayoutMain.SetColumnSpan(this.buttonImport, 3);
            this.buttonImport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonImport.ForeColor = System.Drawing.Color.White;
            this.buttonImport.Location = new System.Drawing.Point(493, 662);
            this.buttonImport.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(234, 26);
            this.buttonImport.TabIndex = 4;
            this.buttonImport.Text = "Accounts abgleichen";
            this.buttonImport.UseVisualStyleBackColor = false;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 35);
            this.label2.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(211, 16);
            this.label2.TabIndex = 9;
            this.label2.Text = "Schullogin (schulkürzel.plattform.example)";
            // 
            // checkCreateParents
            // 
            this.checkCreateParents.AutoSize = true;
            this.tableLayoutMain.SetColumnSpan(this.checkCreateParents, 2);
            this.checkCreateParents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkCreateParents.Location = new System.Drawing.Point(573, 92);
            this.checkCreateParents.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkCreateParents.Name = "checkCreateParents";
            this.checkCreateParents.Size = new System.Drawing.Size(154, 26);
            this.checkCreateParents.TabIndex = 15;
            this.checkCreateParents.Text = "Eltern";
            this.checkCreateParents.UseVisualStyleBackColor = true;
            this.checkCreateParents.CheckedChanged += new System.EventHandler(this.checkCreateParents_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 95);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 16);
            this.label1.TabIndex = 17;
            this.label1.Text = "Abgleichen";
            // 
            // checkCreateTeacher
            // 
            this.checkCreateTeacher.AutoSize = true;
            this.tableLayoutMain.SetColumnSpan(this.checkCreateTeacher, 2);
            this.checkCreateTeacher.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkCreateTeacher.Location = new System.Drawing.Point(256, 92);
            this.checkCreateTeacher.Margin = new System.Windows.Forms.Padding(6, 2, 3, 2);
            this.checkCreateTeacher.Name = "checkCreateTeacher";
            this.checkCreateTeacher.Size = new System.Drawing.Size(151, 26);
            this.checkCreateTeacher.TabIndex = 14;
            this.checkCreateTeacher.Text = "Lehrer";
            this.checkCreateTeacher.UseVisualStyleBackColor = true;
            this.checkCreateTeacher.CheckedChanged += new System.EventHandler(this.checkCreateTeacher_CheckedChanged);
            // 
            // checkCreateStudents
            // 
            this.checkCreateStudents.AutoSize = true;
            this.tableLayoutMain.SetColumnSpan(this.checkCreateStudents, 2);
            this.checkCreateStudents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkCreateStudents.Location = new System.Drawing.Point(413, 92);
            this.checkCreateStudents.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkCreateStudents.Name = "checkCreateStudents";
            this.checkCreateStudents.Size = new System.Drawing.Size(154, 26);
            this.checkCreateStudents.TabIndex = 16;
            this.checkCreateStudents.Text = "Schüler";
            this.checkCreateStudents.UseVisualStyleBackColor = true;
            this.checkCreateStudents.CheckedChanged += new System.EventHandler(this.checkCreateStudents_CheckedChanged);
            // 
            // tableLayoutMain
            // 
            this.tableLayoutMain.ColumnCount = 8;
            this.tableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.tableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 96F));
            this.tableLayoutMain.Controls.Add(this.checkKeepClasses, 1, 9);
            this.tableLayoutMain.Controls.Add(this.label7, 1, 12);
            this.tableLayoutMain.Controls.Add(this.label6, 1, 8);
            this.tableLayoutMain.Controls.Add(this.groupTeacherGroup, 1, 13);
            this.tableLayoutMain.Controls.Add(this.buttonSelect, 7, 0);
            this.tableLayoutMain.Controls.Add(this.labelPath, 0, 0);
            this.tableLayoutMain.Controls.Add(this.label2, 0, 1);
            this.tableLayoutMain.Controls.Add(this.textFilePath, 1, 0);
            this.tableLayoutMain.Controls.Add(this.checkCreateParents, 5, 3);
            this.tableLayoutMain.Controls.Add(this.label1, 0, 3);
            this.tableLayoutMain.Controls.Add(this.checkCreateStudents, 3, 3);
            this.tableLayoutMain.Controls.Add(this.checkCreateTeacher, 1, 3);
            this.tableLayoutMain.Controls.Add(this.labelTeacherGroup, 0, 13);
            this.tableLayoutMain.Controls.Add(this.comboTeacherConvention, 2, 11);
            this.tableLayoutMain.Controls.Add(this.comboStudentConvention, 2, 12);
            this.tableLayoutMain.Controls.Add(this.buttonParse, 1, 19);
            this.tableLayoutMain.Controls.Add(this.buttonImport, 4, 19);
            this.tableLayoutMain.Controls.Add(this.labelDataprotect, 1, 20);
            this.tableLayoutMain.Controls.Add(this.textDomain, 1, 1);
            this.tableLayoutMain.Controls.Add(this.groupClassesGroup, 3, 4);
            this.tableLayoutMain.Controls.Add(this.groupParentsGroup, 5, 4);
            this.tableLayoutMain.Controls.Add(this.label5, 1, 2);
            this.tableLayoutMain.Controls.Add(this.label3, 1, 11);
            this.tableLayoutMain.Controls.Add(this.label4, 0, 10);
            this.tableLayoutMain.Controls.Add(this.checkShortenFirstname, 1, 10);
            this.tableLayoutMain.Location = new System.Drawing.Point(8, 37);
            this.tableLayoutMain.Name = "tableLayoutMain";
            this.tableLayoutMain.RowCount = 21;
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutMain.Size = new System.Drawing.Size(818, 732);
            this.tableLayoutMain.TabIndex = 8;
            this.tableLayoutMain.Paint += new System.Windows.Forms.PaintEventHandler(this.TableLayoutMain_Paint);
            // 
            // checkKeepClasses
            // 
            this.checkKeepClasses.AutoSize = true;
            this.tableLayoutMain.SetColumnSpan(this.checkKeepClasses, 6);
            this.checkKeepClasses.Location = new System.Drawing.Point(256, 323);
            this.checkKeepClasses.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.checkKeepClasses.Name = "checkKeepClasses";
            this.checkKeepClasses.Size = new System.Drawing.Size(324, 20);
            this.checkKeepClasses.TabIndex = 37;
            this.checkKeepClasses.Text = "Bisherige Klassen bei Schuljahreswechsel sichern";
            this.checkKeepClasses.UseVisualStyleBackColor = true;
            this.checkKeepClasses.CheckedChanged += new System.EventHandler(this.checkKeepClasses_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(253, 435);
            this.label7.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(52, 16);
            this.label7.TabIndex = 35;
            this.label7.Text = "Schüler";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.tableLayoutMain.SetColumnSpan(this.label6, 6);
            this.label6.Dock = System.Windows.Forms.DockStyle.Top;
            this.label6.Location = new System.Drawing.Point(253, 270);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(474, 48);
            this.label6.TabIndex = 34;
            this.label6.Text = "Achtung! Automatisch angelegte Klassen bzw. Gruppen werden mit der \r\nVersetzung j" +
    "eweils zum Beginn eines neuen Schuljahres gelöscht. \r\nPermanente Gruppen bzw. Kl" +
    "assen müssen Sie in RenbeVo anlegen.  ";
            // 
            // groupTeacherGroup
            // 
            this.tableLayoutMain.SetColumnSpan(this.groupTeacherGroup, 6);
            this.groupTeacherGroup.Controls.Add(this.panel4);
            this.groupTeacherGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupTeacherGroup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupTeacherGroup.Location = new System.Drawing.Point(253, 483);
            this.groupTeacherGroup.Name = "groupTeacherGroup";
            this.tableLayoutMain.SetRowSpan(this.groupTeacherGroup, 5);
            this.groupTeacherGroup.Size = new System.Drawing.Size(474, 144);
            this.groupTeacherGroup.TabIndex = 30;
            this.groupTeacherGroup.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel4.Controls.Add(this.textTeacherGroupExisting);
            this.panel4.Controls.Add(this.radioTeacherGroupExisting);
            this.panel4.Controls.Add(this.textTeacherGroupNew);
            this.panel4.Controls.Add(this.radioTeacherGroupNew);
            this.panel4.Controls.Add(this.radioTeacherGroupNo);
            this.panel4.Location = new System.Drawing.Point(-6, -3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(480, 153);
            this.panel4.TabIndex = 12;
            // 
            // textTeacherGroupExisting
            // 
            this.textTeacherGroupExisting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textTeacherGroupExisting.BackColor = System.Drawing.Color.White;
            this.textTeacherGroupExisting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.textTeacherGroupExisting.FormattingEnabled = true;
            this.textTeacherGroupExisting.Location = new System.Drawing.Point(9, 121);
            this.textTeacherGroupExisting.Name = "textTeacherGroupExisting";
            this.textTeacherGroupExisting.Size = new System.Drawing.Size(462, 24);
            this.textTeacherGroupExisting.TabIndex = 33;
            // 
            // radioTeacherGroupExisting
            // 
            this.radioTeacherGroupExisting.AutoSize = true;
            this.radioTeacherGroupExisting.Location = new System.Drawing.Point(12, 94);
            this.radioTeacherGroupExisting.Name = "radioTeacherGroupExisting";
            this.radioTeacherGroupExisting.Size = new System.Drawing.Size(299, 20);
            this.radioTeacherGroupExisting.TabIndex = 32;
            this.radioTeacherGroupExisting.Text = "Bereits vorhandene Lehrer-Gruppe auswählen";
            this.radioTeacherGroupExisting.UseVisualStyleBackColor = true;
            this.radioTeacherGroupExisting.CheckedChanged += new System.EventHandler(this.radioTeacherGroupExisting_CheckedChanged);
            // 
            // textTeacherGroupNew
            // 
            this.textTeacherGroupNew.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textTeacherGroupNew.Location = new System.Drawing.Point(9, 61);
            this.textTeacherGroupNew.Name = "textTeacherGroupNew";
            this.textTeacherGroupNew.Size = new System.Drawing.Size(462, 22);
            this.textTeacherGroupNew.TabIndex = 31;
            // 
            // radioTeacherGroupNew
            // 
            this.radioTeacherGroupNew.AutoSize = true;
            this.radioTeacherGroupNew.Location = new System.Drawing.Point(12, 34);
            this.radioTeacherGroupNew.Name = "radioTeacherGroupNew";
            this.radioTeacherGroupNew.Size = new System.Drawing.Size(200, 20);
            this.radioTeacherGroupNew.TabIndex = 30;
            this.radioTeacherGroupNew.Text = "Neue Lehrer-Gruppe anlegen";
            this.radioTeacherGroupNew.UseVisualStyleBackColor = true;
            this.radioTeacherGroupNew.CheckedChanged += new System.EventHandler(this.radioTeacherGroupNew_CheckedChanged);
            // 
            // radioTeacherGroupNo
            // 
            this.radioTeacherGroupNo.AutoSize = true;
            this.radioTeacherGroupNo.Checked = true;
            this.radioTeacherGroupNo.Location = new System.Drawing.Point(12, 5);
            this.radioTeacherGroupNo.Name = "radioTeacherGroupNo";
            this.radioTeacherGroupNo.Size = new System.Drawing.Size(201, 20);
            this.radioTeacherGroupNo.TabIndex = 29;
            this.radioTeacherGroupNo.TabStop = true;
            this.radioTeacherGroupNo.Text = "Keine Lehrer-Gruppe anlegen";
            this.radioTeacherGroupNo.UseVisualStyleBackColor = true;
            this.radioTeacherGroupNo.CheckedChanged += new System.EventHandler(this.radioTeacherGroupNo_CheckedChanged);
            // 
            // labelTeacherGroup
            // 
            this.labelTeacherGroup.AutoSize = true;
            this.labelTeacherGroup.Location = new System.Drawing.Point(3, 485);
            this.labelTeacherGroup.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.labelTeacherGroup.Name = "labelTeacherGroup";
            this.labelTeacherGroup.Size = new System.Drawing.Size(214, 16);
            this.labelTeacherGroup.TabIndex = 20;
            this.labelTeacherGroup.Text = "Lehrer-Gruppe anlegen/auswählen";
            // 
            // comboTeacherConvention
            // 
            this.comboTeacherConvention.BackColor = System.Drawing.Color.White;
            this.tableLayoutMain.SetColumnSpan(this.comboTeacherConvention, 5);
            this.comboTeacherConvention.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboTeacherConvention.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboTeacherConvention.FormattingEnabled = true;
            this.comboTeacherConvention.Location = new System.Drawing.Point(333, 403);
            this.comboTeacherConvention.Name = "comboTeacherConvention";
            this.comboTeacherConvention.Size = new System.Drawing.Size(394, 24);
            this.comboTeacherConvention.TabIndex = 26;
            this.comboTeacherConvention.SelectedIndexChanged += new System.EventHandler(this.comboTeacherConvention_SelectedIndexChanged);
            // 
            // comboStudentConvention
            // 
            this.comboStudentConvention.BackColor = System.Drawing.Color.White;
            this.tableLayoutMain.SetColumnSpan(this.comboStudentConvention, 5);
            this.comboStudentConvention.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboStudentConvention.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboStudentConvention.FormattingEnabled = true;
            this.comboStudentConvention.Location = new System.Drawing.Point(333, 433);
            this.comboStudentConvention.Name = "comboStudentConvention";
            this.comboStudentConvention.Size = new System.Drawing.Size(394, 24);
            this.comboStudentConvention.TabIndex = 27;
            this.comboStudentConvention.SelectedIndexChanged += new System.EventHandler(this.comboStudentConvention_SelectedIndexChanged);
            // 
            // labelDataprotect
            // 
            this.labelDataprotect.AutoSize = true;
            this.tableLayoutMain.SetColumnSpan(this.labelDataprotect, 3);
            this.labelDataprotect.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelDataprotect.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(146)))), ((int)(((byte)(105)))));
            this.labelDataprotect.Location = new System.Drawing.Point(253, 716);
            this.labelDataprotect.Name = "labelDataprotect";
            this.labelDataprotect.Size = new System.Drawing.Size(234, 16);
            this.labelDataprotect.TabIndex = 28;
            this.labelDataprotect.Text = "Hinweise zum Datenschutz";
            this.labelDataprotect.Click += new System.EventHandler(this.labelDataprotect_Click);
            // 
            // textDomain
            // 
            this.textDomain.BackColor = System.Drawing.Color.White;
            this.tableLayoutMain.SetColumnSpan(this.textDomain, 6);
            this.textDomain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textDomain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.textDomain.FormattingEnabled = true;
            this.textDomain.Location = new System.Drawing.Point(253, 33);
            this.textDomain.Name = "textDomain";
            this.textDomain.Size = new System.Drawing.Size(474, 24);
            this.textDomain.TabIndex = 29;
            this.textDomain.SelectedIndexChanged += new System.EventHandler(this.textDomain_SelectedIndexChanged);
            // 
            // groupClassesGroup
            // 
            this.groupClassesGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.tableLayoutMain.SetColumnSpan(this.groupClassesGroup, 2);
            this.groupClassesGroup.Controls.Add(this.panel2);
            this.groupClassesGroup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupClassesGroup.Location = new System.Drawing.Point(413, 123);
            this.groupClassesGroup.Name = "groupClassesGroup";
            this.tableLayoutMain.SetRowSpan(this.groupClassesGroup, 4);
            this.groupClassesGroup.Size = new System.Drawing.Size(154, 114);
            this.groupClassesGroup.TabIndex = 31;
            this.groupClassesGroup.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioClassNone);
            this.panel2.Controls.Add(this.radioClassInactive);
            this.panel2.Controls.Add(this.radioClassCreate);
            this.panel2.Location = new System.Drawing.Point(-7, -8);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(171, 129);
            this.panel2.TabIndex = 12;
            // 
            // radioClassNone
            // 
            this.radioClassNone.AutoSize = true;
            this.radioClassNone.Location = new System.Drawing.Point(7, 71);
            this.radioClassNone.Name = "radioClassNone";
            this.radioClassNone.Size = new System.Drawing.Size(112, 36);
            this.radioClassNone.TabIndex = 5;
            this.radioClassNone.TabStop = true;
            this.radioClassNone.Text = "keine Klassen \r\nanlegen";
            this.radioClassNone.UseVisualStyleBackColor = true;
            this.radioClassNone.CheckedChanged += new System.EventHandler(this.RadioClassNone_CheckedChanged);
            // 
            // radioClassInactive
            // 
            this.radioClassInactive.AutoSize = true;
            this.radioClassInactive.Location = new System.Drawing.Point(7, 34);
            this.radioClassInactive.Name = "radioClassInactive";
            this.radioClassInactive.Size = new System.Drawing.Size(141, 36);
            this.radioClassInactive.TabIndex = 4;
            this.radioClassInactive.TabStop = true;
            this.radioClassInactive.Text = "Klassen deaktiviert \r\nanlegen";
            this.radioClassInactive.UseVisualStyleBackColor = true;
            this.radioClassInactive.CheckedChanged += new System.EventHandler(this.RadioClassInactive_CheckedChanged);
            // 
            // radioClassCreate
            // 
            this.radioClassCreate.AutoSize = true;
            this.radioClassCreate.Location = new System.Drawing.Point(7, 10);
            this.radioClassCreate.Name = "radioClassCreate";
            this.radioClassCreate.Size = new System.Drawing.Size(125, 20);
            this.radioClassCreate.TabIndex = 3;
            this.radioClassCreate.TabStop = true;
            this.radioClassCreate.Text = "Klassen anlegen";
            this.radioClassCreate.UseVisualStyleBackColor = true;
            this.radioClassCreate.CheckedChanged += new System.EventHandler(this.RadioClassCreate_CheckedChanged);
            // 
            // groupParentsGroup
            // 
            this.tableLayoutMain.SetColumnSpan(this.groupParentsGroup, 2);
            this.groupParentsGroup.Controls.Add(this.panel3);
            this.groupParentsGroup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupParentsGroup.Location = new System.Drawing.Point(573, 123);
            this.groupParentsGroup.Name = "groupParentsGroup";
            this.tableLayoutMain.SetRowSpan(this.groupParentsGroup, 4);
            this.groupParentsGroup.Size = new System.Drawing.Size(154, 144);
            this.groupParentsGroup.TabIndex = 32;
            this.groupParentsGroup.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.radioParentsStudentsClass);
            this.panel3.Controls.Add(this.radioParentsGroupNone);
            this.panel3.Controls.Add(this.radioParentsGroupInactive);
            this.panel3.Controls.Add(this.radioParentsGroupCreate);
            this.panel3.Location = new System.Drawing.Point(-10, -8);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(173, 152);
            this.panel3.TabIndex = 12;
            // 
            // radioParentsStudentsClass
            // 
            this.radioParentsStudentsClass.AutoSize = true;
            this.radioParentsStudentsClass.Location = new System.Drawing.Point(11, 108);
            this.radioParentsStudentsClass.Name = "radioParentsStudentsClass";
            this.radioParentsStudentsClass.Size = new System.Drawing.Size(123, 36);
            this.radioParentsStudentsClass.TabIndex = 9;
            this.radioParentsStudentsClass.TabStop = true;
            this.radioParentsStudentsClass.Text = "in Schülerklasse\r\naufnehmen";
            this.radioParentsStudentsClass.UseVisualStyleBackColor = true;
            this.radioParentsStudentsClass.CheckedChanged += new System.EventHandler(this.RadioParentsStudentsClass_CheckedChanged);
            // 
            // radioParentsGroupNone
            // 
            this.radioParentsGroupNone.AutoSize = true;
            this.radioParentsGroupNone.Location = new System.Drawing.Point(11, 71);
            this.radioParentsGroupNone.Name = "radioParentsGroupNone";
            this.radioParentsGroupNone.Size = new System.Drawing.Size(113, 36);
            this.radioParentsGroupNone.TabIndex = 8;
            this.radioParentsGroupNone.TabStop = true;
            this.radioParentsGroupNone.Text = "keine Gruppen\r\nanlegen";
            this.radioParentsGroupNone.UseVisualStyleBackColor = true;
            this.radioParentsGroupNone.CheckedChanged += new System.EventHandler(this.RadioParentsGroupNone_CheckedChanged);
            // 
            // radioParentsGroupInactive
            // 
            this.radioParentsGroupInactive.AutoSize = true;
            this.radioParentsGroupInactive.Location = new System.Drawing.Point(11, 34);
            this.radioParentsGroupInactive.Name = "radioParentsGroupInactive";
            this.radioParentsGroupInactive.Size = new System.Drawing.Size(145, 36);
            this.radioParentsGroupInactive.TabIndex = 7;
            this.radioParentsGroupInactive.TabStop = true;
            this.radioParentsGroupInactive.Text = "Gruppen deaktiviert \r\nanlegen";
            this.radioParentsGroupInactive.UseVisualStyleBackColor = true;
            this.radioParentsGroupInactive.CheckedChanged += new System.EventHandler(this.RadioParentsGroupInactive_CheckedChanged);
            // 
            // radioParentsGroupCreate
            // 
            this.radioParentsGroupCreate.AutoSize = true;
            this.radioParentsGroupCreate.Location = new System.Drawing.Point(11, 10);
            this.radioParentsGroupCreate.Name = "radioParentsGroupCreate";
            this.radioParentsGroupCreate.Size = new System.Drawing.Size(129, 20);
            this.radioParentsGroupCreate.TabIndex = 6;
            this.radioParentsGroupCreate.TabStop = true;
            this.radioParentsGroupCreate.Text = "Gruppen anlegen";
            this.radioParentsGroupCreate.UseVisualStyleBackColor = true;
            this.radioParentsGroupCreate.CheckedChanged += new System.EventHandler(this.RadioParentsGroupCreate_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.tableLayoutMain.SetColumnSpan(this.label5, 7);
            this.label5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label5.Location = new System.Drawing.Point(253, 74);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(570, 16);
            this.label5.TabIndex = 33;
            this.label5.Text = "Bitte beachten Sie, dass nicht ausgewählte Personengruppen (Rollen) ggf. gelöscht" +
    " werden!";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(253, 405);
            this.label3.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 16);
            this.label3.TabIndex = 18;
            this.label3.Text = "Lehrer";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 375);
            this.label4.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(123, 16);
            this.label4.TabIndex = 19;
            this.label4.Text = "Namenskonvention";
            // 
            // checkShortenFirstname
            // 
            this.checkShortenFirstname.AutoSize = true;
            this.tableLayoutMain.SetColumnSpan(this.checkShortenFirstname, 6);
            this.checkShortenFirstname.Location = new System.Drawing.Point(256, 373);
            this.checkShortenFirstname.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.checkShortenFirstname.Name = "checkShortenFirstname";
            this.checkShortenFirstname.Size = new System.Drawing.Size(308, 20);
            this.checkShortenFirstname.TabIndex = 36;
            this.checkShortenFirstname.Text = "Vornamen auf den ersten Teilnamen reduzieren";
            this.checkShortenFirstname.UseVisualStyleBackColor = true;
            this.checkShortenFirstname.CheckedChanged += new System.EventHandler(this.checkShortenFirstname_CheckedChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.versionToolStripMenuItem,
            this.einstellungenToolStripMenuItem,
            this.hilfeToolStripMenuItem,
            this.abmeldenToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(862, 24);
            this.menuStrip1.TabIndex = 9;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // hilfeToolStripMenuItem
            // 
            this.hilfeToolStripMenuItem.Name = "hilfeToolStripMenuItem";
            this.hilfeToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.hilfeToolStripMenuItem.Text = "&Hilfe";
            this.hilfeToolStripMenuItem.Click += new System.EventHandler(this.hilfeToolStripMenuItem_Click);
            // 
            // abmeldenToolStripMenuItem
            // 
            this.abmeldenToolStripMenuItem.Name = "abmeldenToolStripMenuItem";
            this.abmeldenToolStripMenuItem.Size = new System.Drawing.Size(74, 20);
            this.abmeldenToolStripMenuItem.Text = "Abmelden";
            this.abmeldenToolStripMenuItem.Click += new System.EventHandler(this.abmeldenToolStripMenuItem_Click);
            // 
            // versionToolStripMenuItem
            // 
            this.versionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemSimpleVersion,
            this.menuItemExtendedVersion});
            this.versionToolStripMenuItem.Name = "versionToolStripMenuItem";
            this.versionToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            this.versionToolStripMenuItem.Text = "Modus";
            // 
            // menuItemSimpleVersion
            // 
            this.menuItemSimpleVersion.Name = "menuItemSimpleVersion";
            this.menuItemSimpleVersion.Size = new System.Drawing.Size(180, 22);
            this.menuItemSimpleVersion.Text = "Light Version";
            this.menuItemSimpleVersion.Click += new System.EventHandler(this.MenuItemSimpleVersion_Click);
            // 
            // menuItemExtendedVersion
            // 
            this.menuItemExtendedVersion.Name = "menuItemExtendedVersion";
            this.menuItemExtendedVersion.Size = new System.Drawing.Size(180, 22);
            this.menuItemExtendedVersion.Text = "Erweiterte Version";
            this.menuItemExtendedVersion.Click += new System.EventHandler(this.MenuItemExtendedVersion_Click);
            // 
            // einstellungenToolStripMenuItem
            // 
            this.einstellungenToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportSettingsMenuItem,
            this.importSettingsMenuItem});
            this.einstellungenToolStripMenuItem.Name = "einstellungenToolStripMenuItem";
            this.einstellungenToolStripMenuItem.Size = new System.Drawing.Size(90, 20);
            this.einstellungenToolStripMenuItem.Text = "Einstellungen";
            // 
            // exportSettingsMenuItem
            // 
            this.exportSettingsMenuItem.Name = "exportSettingsMenuItem";
            this.exportSettingsMenuItem.Size = new System.Drawing.Size(180, 22);
            this.exportSettingsMenuItem.Text = "Export";
            this.exportSettingsMenuItem.Click += new System.EventHandler(this.exportSettingsMenuItem_Click);
            // 
            // importSettingsMenuItem
            // 
            this.importSettingsMenuItem.Name = "importSettingsMenuItem";
            this.importSettingsMenuItem.Size = new System.Drawing.Size(180, 22);
            this.importSettingsMenuItem.Text = "Import";
            this.importSettingsMenuItem.Click += new System.EventHandler(this.importSettingsMenuItem_Click);
            // 
            // labelVersion
            // 
            this.labelVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelVersion.ForeColor = System.Drawing.SystemColors.ScrollBar;
            this.labelVersion.Location = new System.Drawing.Point(717, 776);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(133, 16);
            this.labelVersion.TabIndex = 10;
            this.labelVersion.Text = "Version";
            this.labelVersion.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // tableLayoutLight
            // 
            this.tableLayoutLight.ColumnCount = 8;
            this.tableLayoutLight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.tableLayoutLight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutLight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutLight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutLight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutLight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutLight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutLight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 96F));
            this.tableLayoutLight.Controls.Add(this.checkKeepClasses2, 1, 0);
            this.tableLayoutLight.Controls.Add(this.buttonParse2, 1, 1);
            this.tableLayoutLight.Controls.Add(this.buttonImport2, 4, 1);
            this.tableLayoutLight.Controls.Add(this.labelDataprotect2, 1, 2);
            this.tableLayoutLight.Location = new System.Drawing.Point(8, 775);
            this.tableLayoutLight.Name = "tableLayoutLight";
            this.tableLayoutLight.RowCount = 3;
            this.tableLayoutLight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutLight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutLight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutLight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutLight.Size = new System.Drawing.Size(818, 101);
            this.tableLayoutLight.TabIndex = 11;
            this.tableLayoutLight.Visible = false;
            // 
            // checkKeepClasses2
            // 
            this.checkKeepClasses2.AutoSize = true;
            this.tableLayoutLight.SetColumnSpan(this.checkKeepClasses2, 6);
            this.checkKeepClasses2.Location = new System.Drawing.Point(256, 3);
            this.checkKeepClasses2.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.checkKeepClasses2.Name = "checkKeepClasses2";
            this.checkKeepClasses2.Size = new System.Drawing.Size(324, 20);
            this.checkKeepClasses2.TabIndex = 38;
            this.checkKeepClasses2.Text = "Bisherige Klassen bei Schuljahreswechsel sichern";
            this.checkKeepClasses2.UseVisualStyleBackColor = true;
            this.checkKeepClasses2.CheckedChanged += new System.EventHandler(this.checkKeepClasses2_CheckedChanged);
            // 
            // buttonParse2
            // 
            this.buttonParse2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(126)))), ((int)(((byte)(51)))));
            this.tableLayoutLight.SetColumnSpan(this.buttonParse2, 3);
            this.buttonParse2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonParse2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonParse2.ForeColor = System.Drawing.Color.White;
            this.buttonParse2.Location = new System.Drawing.Point(253, 32);
            this.buttonParse2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonParse2.Name = "buttonParse2";
            this.buttonParse2.Size = new System.Drawing.Size(234, 26);
            this.buttonParse2.TabIndex = 3;
            this.buttonParse2.Text = "Testen";
            this.buttonParse2.UseVisualStyleBackColor = false;
            this.buttonParse2.Click += new System.EventHandler(this.ButtonParse2_Click);
            // 
            // buttonImport2
            // 
            this.buttonImport2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(126)))), ((int)(((byte)(51)))));
            this.tableLayoutLight.SetColumnSpan(this.buttonImport2, 3);
            this.buttonImport2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonImport2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonImport2.ForeColor = System.Drawing.Color.White;
            this.buttonImport2.Location = new System.Drawing.Point(493, 32);
            this.buttonImport2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonImport2.Name = "buttonImport2";
            this.buttonImport2.Size = new System.Drawing.Size(234, 26);
            this.buttonImport2.TabIndex = 4;
            this.buttonImport2.Text = "Accounts abgleichen";
            this.buttonImport2.UseVisualStyleBackColor = false;
            this.buttonImport2.Click += new System.EventHandler(this.ButtonImport2_Click);
            // 
            // labelDataprotect2
            // 
            this.labelDataprotect2.AutoSize = true;
            this.tableLayoutLight.SetColumnSpan(this.labelDataprotect2, 3);
            this.labelDataprotect2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelDataprotect2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(146)))), ((int)(((byte)(105)))));
            this.labelDataprotect2.Location = new System.Drawing.Point(253, 85);
            this.labelDataprotect2.Name = "labelDataprotect2";
            this.labelDataprotect2.Size = new System.Drawing.Size(234, 16);
            this.labelDataprotect2.TabIndex = 28;
            this.labelDataprotect2.Text = "Hinweise zum Datenschutz";
            this.labelDataprotect2.Click += new System.EventHandler(this.LabelDataprotect2_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(862, 801);
            this.Controls.Add(this.tableLayoutLight);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.tableLayoutMain);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "IxlaNia-Sync";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.tableLayoutMain.ResumeLayout(false);
            this.tableLayoutMain.PerformLayout();
            this.groupTeacherGroup.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.groupClassesGroup.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupParentsGroup.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tableLayoutLight.ResumeLayout(false);
            this.tableLayoutLight.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion

        private System.Windows.Forms.Button buttonSelect;
        private System.Windows.Forms.Button buttonParse;
        private System.Windows.Forms.TextBox textFilePath;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelPath;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonImport;
        private System.Windows.Forms.CheckBox checkCreateTeacher;
        private System.Windows.Forms.CheckBox checkCreateParents;
        private System.Windows.Forms.CheckBox checkCreateStudents;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutMain;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelTeacherGroup;
        private System.Windows.Forms.ComboBox comboTeacherConvention;
        private System.Windows.Forms.ComboBox comboStudentConvention;
        private System.Windows.Forms.Label labelDataprotect;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem hilfeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem abmeldenToolStripMenuItem;
        private System.Windows.Forms.ComboBox textDomain;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.GroupBox groupTeacherGroup;
        private System.Windows.Forms.GroupBox groupClassesGroup;
        private System.Windows.Forms.GroupBox groupParentsGroup;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton radioClassNone;
        private System.Windows.Forms.RadioButton radioClassInactive;
        private System.Windows.Forms.RadioButton radioClassCreate;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.ComboBox textTeacherGroupExisting;
        private System.Windows.Forms.RadioButton radioTeacherGroupExisting;
        private System.Windows.Forms.TextBox textTeacherGroupNew;
        private System.Windows.Forms.RadioButton radioTeacherGroupNew;
        private System.Windows.Forms.RadioButton radioTeacherGroupNo;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton radioParentsGroupNone;
        private System.Windows.Forms.RadioButton radioParentsGroupInactive;
        private System.Windows.Forms.RadioButton radioParentsGroupCreate;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ToolStripMenuItem versionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuItemSimpleVersion;
        private System.Windows.Forms.ToolStripMenuItem menuItemExtendedVersion;
        private System.Windows.Forms.TableLayoutPanel tableLayoutLight;
        private System.Windows.Forms.Button buttonParse2;
        private System.Windows.Forms.Button buttonImport2;
        private System.Windows.Forms.Label labelDataprotect2;
        private System.Windows.Forms.RadioButton radioParentsStudentsClass;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox checkShortenFirstname;
        private System.Windows.Forms.CheckBox checkKeepClasses;
        private System.Windows.Forms.CheckBox checkKeepClasses2;
        private System.Windows.Forms.ToolStripMenuItem einstellungenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportSettingsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importSettingsMenuItem;
    }
}
