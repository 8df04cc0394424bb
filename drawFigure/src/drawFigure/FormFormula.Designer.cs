namespace drawFigure
{
    partial class FormFormula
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFormula));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("");
            this.pbMain = new System.Windows.Forms.PictureBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tstripDelete = new System.Windows.Forms.ToolStripButton();
            this.tstripCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.gbxFigures = new System.Windows.Forms.GroupBox();
            this.btnRectangle = new System.Windows.Forms.Button();
            this.btnLine = new System.Windows.Forms.Button();
            this.btnEllipse = new System.Windows.Forms.Button();
            this.btnCos = new System.Windows.Forms.Button();
            this.btnText = new System.Windows.Forms.Button();
            this.btnSin = new System.Windows.Forms.Button();
            this.btnXStraight = new System.Windows.Forms.Button();
            this.btnYStraight = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpChizma = new System.Windows.Forms.TabPage();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.tpFormula = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnXQushish = new System.Windows.Forms.Button();
            this.toolStripFormula = new System.Windows.Forms.ToolStrip();
            this.tStcbxTur = new System.Windows.Forms.ToolStripComboBox();
            this.treeViewFormula = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnYQushish = new System.Windows.Forms.Button();
            this.tbxY = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbxX = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbxFormula = new System.Windows.Forms.TextBox();
            this.pbFormulaMain = new System.Windows.Forms.PictureBox();
            this.btnQabul = new System.Windows.Forms.Button();
            this.btnInkor = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbMain)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.gbxFigures.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpChizma.SuspendLayout();
            this.tpFormula.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.toolStripFormula.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbFormulaMain)).BeginInit();
            this.SuspendLayout();
            // 
            // pbMain
            // 
            this.pbMain.BackColor = System.Drawing.Color.White;
            this.pbMain.Location = new System.Drawing.Point(130, 8);
            this.pbMain.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pbMain.Name = "pbMain";
            this.pbMain.Size = new System.Drawing.Size(490, 250);
            this.pbMain.TabIndex = 1;
            this.pbMain.TabStop = false;
            this.pbMain.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbMain_MouseMove);
            this.pbMain.Click += new System.EventHandler(this.pbMain_Click);
            this.pbMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbMain_MouseDown);
            this.pbMain.Paint += new System.Windows.Forms.PaintEventHandler(this.pbMain_Paint);
            this.pbMain.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbMain_MouseUp);
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 20;
            this.listBox1.Location = new System.Drawing.Point(628, 8);
            this.listBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(153, 224);
            this.listBox1.TabIndex = 2;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tstripDelete,
            this.tstripCopy,
            this.toolStripSeparator1});
            this.toolStrip1.Location = new System.Drawing.Point(721, 237);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolStrip1.Size = new System.Drawing.Size(56, 25);
            this.toolStrip1.TabIndex = 12;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tstripDelete
            // 
            this.tstripDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tstripDelete.Image = ((System.Drawing.Image)(resources.GetObject("tstripDelete.Image")));
            this.tstripDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tstripDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tstripDelete.Name = "tstripDelete";
            this.tstripDelete.Size = new System.Drawing.Size(23, 22);
            this.tstripDelete.Text = "O'chirish";
            this.tstripDelete.Click += new System.EventHandler(this.tstripDelete_Click);
            // 
            // tstripCopy
            // 
            this.tstripCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tstripCopy.Image = ((System.Drawing.Image)(resources.GetObject("tstripCopy.Image")));
            this.tstripCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tstripCopy.Name = "tstripCopy";
            this.tstripCopy.Size = new System.Drawing.Size(23, 22);
            this.tstripCopy.Text = "Nusxa olish";
            this.tstripCopy.Click += new System.EventHandler(this.tstripCopy_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // gbxFigures
            // 
            this.gbxFigures.Controls.Add(this.btnRectangle);
            this.gbxFigures.Controls.Add(this.btnLine);
            this.gbxFigures.Controls.Add(this.btnEllipse);
            this.gbxFigures.Controls.Add(this.btnCos);
            this.gbxFigures.Controls.Add(this.btnText);
            this.gbxFigures.Controls.Add(this.btnSin);
            this.gbxFigures.Controls.Add(this.btnXStraight);
            this.gbxFigures.Controls.Add(this.btnYStraight);
            this.gbxFigures.Location = new System.Drawing.Point(7, 11);
            this.gbxFigures.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.gbxFigures.Name = "gbxFigures";
            this.gbxFigures.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.gbxFigures.Size = new System.Drawing.Size(115, 329);
            this.gbxFigures.TabIndex = 13;
            this.gbxFigures.TabStop = false;
            this.gbxFigures.Text = "Shakllar";
            // 
            // btnRectangle
            // 
            this.btnRectangle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRectangle.Image = ((System.Drawing.Image)(resources.GetObject("btnRectangle.Image")));
            this.btnRectangle.Location = new System.Drawing.Point(6, 26);
            this.btnRectangle.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnRectangle.Name = "btnRectangle";
            this.btnRectangle.Size = new System.Drawing.Size(45, 46);
            this.btnRectangle.TabIndex = 14;
            this.btnRectangle.UseVisualStyleBackColor = true;
            this.btnRectangle.Click += new System.EventHandler(this.btnFigures_Click);
            // 
            // btnLine
            // 
            this.btnLine.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLine.Image = ((System.Drawing.Image)(resources.GetObject("btnLine.Image")));
            this.btnLine.Location = new System.Drawing.Point(59, 26);
            this.btnLine.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnLine.Name = "btnLine";
            this.btnLine.Size = new System.Drawing.Size(45, 46);
            this.btnLine.TabIndex = 14;
            this.btnLine.UseVisualStyleBackColor = true;
            this.btnLine.Click += new System.EventHandler(this.btnFigures_Click);
            // 
            // btnEllipse
            // 
            this.btnEllipse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEllipse.Image = ((System.Drawing.Image)(resources.GetObject("btnEllipse.Image")));
            this.btnEllipse.Location = new System.Drawing.Point(6, 75);
            this.btnEllipse.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnEllipse.Name = "btnEllipse";
            this.btnEllipse.Size = new System.Drawing.Size(45, 46);
            this.btnEllipse.TabIndex = 14;
            this.btnEllipse.UseVisualStyleBackColor = true;
            this.btnEllipse.Click += new System.EventHandler(this.btnFigures_Click);
            // 
            // btnCos
            // 
            this.btnCos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCos.Image = ((System.Drawing.Image)(resources.GetObject("btnCos.Image")));
            this.btnCos.Location = new System.Drawing.Point(59, 173);
            this.btnCos.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnCos.Name = "btnCos";
            this.btnCos.Size = new System.Drawing.Size(45, 46);
            this.btnCos.TabIndex = 14;
            this.btnCos.UseVisualStyleBackColor = true;
            this.btnCos.Click += new System.EventHandler(this.btnFigures_Click);
            // 
            // btnText
            // 
            this.btnText.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnText.Image = ((System.Drawing.Image)(resources.GetObject("btnText.Image")));
            this.btnText.Location = new System.Drawing.Point(59, 75);
            this.btnText.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnText.Name = "btnText";
            this.btnText.Size = new System.Drawing.Size(45, 46);
            this.btnText.TabIndex = 14;
            this.btnText.UseVisualStyleBackColor = true;
            this.btnText.Click += new System.EventHandler(this.btnFigures_Click);
            // 
            // btnSin
            // 
            this.btnSin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSin.Image = ((System.Drawing.Image)(resources.GetObject("btnSin.Image")));
            this.btnSin.Location = new System.Drawing.Point(6, 173);
            this.btnSin.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnSin.Name = "btnSin";
            this.btnSin.Size = new System.Drawing.Size(45, 46);
            this.btnSin.TabIndex = 14;
            this.btnSin.UseVisualStyleBackColor = true;
            this.btnSin.Click += new System.EventHandler(this.btnFigures_Click);
            // 
            // btnXStraight
            // 
            this.btnXStraight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnXStraight.Image = ((System.Drawing.Image)(resources.GetObject("btnXStraight.Image")));
            this.btnXStraight.Location = new System.Drawing.Point(6, 124);
            this.btnXStraight.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnXStraight.Name = "btnXStraight";
            this.btnXStraight.Size = new System.Drawing.Size(45, 46);
            this.btnXStraight.TabIndex = 14;
            this.btnXStraight.UseVisualStyleBackColor = true;
            this.btnXStraight.Click += new System.EventHandler(this.btnFigures_Click);
            // 
            // btnYStraight
            // 
            this.btnYStraight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnYStraight.Image = ((System.Drawing.Image)(resources.GetObject("btnYStraight.Image")));
            this.btnYStraight.Location = new System.Drawing.Point(59, 124);
            this.btnYStraight.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnYStraight.Name = "btnYStraight";
            this.btnYStraight.Size = new System.Drawing.Size(45, 46);
            this.btnYStraight.TabIndex = 14;
            this.btnYStraight.UseVisualStyleBackColor = true;
            this.btnYStraight.Click += new System.EventHandler(this.btnFigures_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpChizma);
            this.tabControl1.Controls.Add(this.tpFormula);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(800, 310);
            this.tabControl1.TabIndex = 16;
            // 
            // tpChizma
            // 
            this.tpChizma.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tpChizma.Controls.Add(this.btnDelete);
            this.tpChizma.Controls.Add(this.btnCopy);
            this.tpChizma.Controls.Add(this.toolStrip1);
            this.tpChizma.Controls.Add(this.gbxFigures);
            this.tpChizma.Controls.Add(this.pbMain);
            this.tpChizma.Controls.Add(this.listBox1);
            this.tpChizma.Location = new System.Drawing.Point(4, 29);
            this.tpChizma.Name = "tpChizma";
            this.tpChizma.Padding = new System.Windows.Forms.Padding(3);
            this.tpChizma.Size = new System.Drawing.Size(792, 277);
            this.tpChizma.TabIndex = 0;
            this.tpChizma.Text = "Chizma";
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(677, 237);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(41, 33);
            this.btnDelete.TabIndex = 17;
            this.btnDelete.Text = "Удалить";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.tstripDelete_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(630, 237);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(41, 33);
            this.btnCopy.TabIndex = 17;
            this.btnCopy.Text = "Копия";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.tstripCopy_Click);
            // 
            // tpFormula
            // 
            this.tpFormula.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tpFormula.Controls.Add(this.groupBox1);
            this.tpFormula.Controls.Add(this.label1);
            this.tpFormula.Controls.Add(this.tbxFormula);
            this.tpFormula.Controls.Add(this.pbFormulaMain);
            this.tpFormula.Location = new System.Drawing.Point(4, 29);
            this.tpFormula.Name = "tpFormula";
            this.tpFormula.Padding = new System.Windows.Forms.Padding(3);
            this.tpFormula.Size = new System.Drawing.Size(792, 277);
            this.tpFormula.TabIndex = 1;
            this.tpFormula.Text = "Fromula";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btnXQushish);
            this.groupBox1.Controls.Add(this.toolStripFormula);
            this.groupBox1.Controls.Add(this.treeViewFormula);
            this.groupBox1.Controls.Add(this.btnYQushish);
            this.groupBox1.Controls.Add(this.tbxY);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbxX);
            this.groupBox1.Location = new System.Drawing.Point(511, 31);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(278, 240);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(2, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 20);
            this.label2.TabIndex = 7;
            this.label2.Text = "1 qism - Y";
            // 
            // btnXQushish
            // 
            this.btnXQushish.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnXQushish.Location = new System.Drawing.Point(182, 96);
            this.btnXQushish.Name = "btnXQushish";
            this.btnXQushish.Size = new System.Drawing.Size(71, 26);
            this.btnXQushish.TabIndex = 8;
            this.btnXQushish.Text = "<";
            this.btnXQushish.UseVisualStyleBackColor = true;
            this.btnXQushish.Click += new System.EventHandler(this.tSBtnFormulaQushish_Click);
            // 
            // toolStripFormula
            // 
            this.toolStripFormula.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripFormula.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tStcbxTur});
            this.toolStripFormula.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStripFormula.Location = new System.Drawing.Point(84, 18);
            this.toolStripFormula.Name = "toolStripFormula";
            this.toolStripFormula.Size = new System.Drawing.Size(124, 21);
            this.toolStripFormula.Stretch = true;
            this.toolStripFormula.TabIndex = 5;
            this.toolStripFormula.Text = "toolStrip2";
            // 
            // tStcbxTur
            // 
            this.tStcbxTur.Items.AddRange(new object[] {
            "Ildiz",
            "Logarifm",
            "Bo'lish",
            "Daraja"});
            this.tStcbxTur.Name = "tStcbxTur";
            this.tStcbxTur.Size = new System.Drawing.Size(121, 21);
            this.tStcbxTur.Text = "Standart amallar";
            // 
            // treeViewFormula
            // 
            this.treeViewFormula.BackColor = System.Drawing.Color.White;
            this.treeViewFormula.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.treeViewFormula.FullRowSelect = true;
            this.treeViewFormula.HideSelection = false;
            this.treeViewFormula.ImageIndex = 4;
            this.treeViewFormula.ImageList = this.imageList1;
            this.treeViewFormula.Indent = 23;
            this.treeViewFormula.ItemHeight = 35;
            this.treeViewFormula.Location = new System.Drawing.Point(6, 132);
            this.treeViewFormula.Name = "treeViewFormula";
            treeNode1.Checked = true;
            treeNode1.ImageKey = "standart.png";
            treeNode1.Name = "Node0";
            treeNode1.Text = "";
            this.treeViewFormula.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.treeViewFormula.SelectedImageIndex = 9;
            this.treeViewFormula.ShowRootLines = false;
            this.treeViewFormula.Size = new System.Drawing.Size(267, 108);
            this.treeViewFormula.TabIndex = 4;
            this.treeViewFormula.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewFormula_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Silver;
            this.imageList1.Images.SetKeyName(0, "ildiz.png");
            this.imageList1.Images.SetKeyName(1, "logarifm.png");
            this.imageList1.Images.SetKeyName(2, "bulish.png");
            this.imageList1.Images.SetKeyName(3, "daraja.png");
            this.imageList1.Images.SetKeyName(4, "standart.png");
            this.imageList1.Images.SetKeyName(5, "ildizBel.png");
            this.imageList1.Images.SetKeyName(6, "logarifmBel.png");
            this.imageList1.Images.SetKeyName(7, "bulishBel.png");
            this.imageList1.Images.SetKeyName(8, "darajaBel.png");
            this.imageList1.Images.SetKeyName(9, "standartBel.png");
            // 
            // btnYQushish
            // 
            this.btnYQushish.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnYQushish.Location = new System.Drawing.Point(182, 39);
            this.btnYQushish.Name = "btnYQushish";
            this.btnYQushish.Size = new System.Drawing.Size(71, 26);
            this.btnYQushish.TabIndex = 8;
            this.btnYQushish.Text = "< ";
            this.btnYQushish.UseVisualStyleBackColor = true;
            this.btnYQushish.Click += new System.EventHandler(this.tSBtnFormulaQushish_Click);
            // 
            // tbxY
            // 
            this.tbxY.Location = new System.Drawing.Point(6, 39);
            this.tbxY.Name = "tbxY";
            this.tbxY.Size = new System.Drawing.Size(170, 26);
            this.tbxY.TabIndex = 6;
            this.tbxY.TextChanged += new System.EventHandler(this.tbxXY_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(2, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(79, 20);
            this.label3.TabIndex = 7;
            this.label3.Text = "2 qism - X";
            // 
            // tbxX
            // 
            this.tbxX.Location = new System.Drawing.Point(6, 96);
            this.tbxX.Name = "tbxX";
            this.tbxX.Size = new System.Drawing.Size(170, 26);
            this.tbxX.TabIndex = 6;
            this.tbxX.TextChanged += new System.EventHandler(this.tbxXY_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(631, 342);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 20);
            this.label1.TabIndex = 7;
            this.label1.Text = "Amal turi";
            // 
            // tbxFormula
            // 
            this.tbxFormula.Location = new System.Drawing.Point(3, 31);
            this.tbxFormula.Name = "tbxFormula";
            this.tbxFormula.Size = new System.Drawing.Size(501, 26);
            this.tbxFormula.TabIndex = 3;
            this.tbxFormula.TextChanged += new System.EventHandler(this.tbxFormula_TextChanged);
            // 
            // pbFormulaMain
            // 
            this.pbFormulaMain.BackColor = System.Drawing.Color.White;
            this.pbFormulaMain.Location = new System.Drawing.Point(4, 65);
            this.pbFormulaMain.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pbFormulaMain.Name = "pbFormulaMain";
            this.pbFormulaMain.Size = new System.Drawing.Size(500, 180);
            this.pbFormulaMain.TabIndex = 2;
            this.pbFormulaMain.TabStop = false;
            this.pbFormulaMain.Paint += new System.Windows.Forms.PaintEventHandler(this.pbFormulaMain_Paint);
            // 
            // btnQabul
            // 
            this.btnQabul.Location = new System.Drawing.Point(599, 316);
            this.btnQabul.Name = "btnQabul";
            this.btnQabul.Size = new System.Drawing.Size(75, 33);
            this.btnQabul.TabIndex = 17;
            this.btnQabul.Text = "Qabul";
            this.btnQabul.UseVisualStyleBackColor = true;
            this.btnQabul.Click += new System.EventHandler(this.btnQabul_Click);
            // 
            // btnInkor
            // 
            this.btnInkor.Location = new System.Drawing.Point(518, 316);
            this.btnInkor.Name = "btnInkor";
            this.btnInkor.Size = new System.Drawing.Size(75, 33);
            this.btnInkor.TabIndex = 17;
            this.btnInkor.Text = "Inkor";
            this.btnInkor.UseVisualStyleBackColor = true;
            this.btnInkor.Click += new System.EventHandler(this.btnInkor_Click);
            // 
            // FormFormula
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(800, 465);
            this.Controls.Add(this.btnInkor);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnQabul);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormFormula";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Formula";
            ((System.ComponentModel.ISupportInitialize)(this.pbMain)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.gbxFigures.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tpChizma.ResumeLayout(false);
            this.tpChizma.PerformLayout();
            this.tpFormula.ResumeLayout(false);
            this.tpFormula.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.toolStripFormula.ResumeLayout(false);
            this.toolStripFormula.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbFormulaMain)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox pbMain;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.GroupBox gbxFigures;
        private System.Windows.Forms.Button btnRectangle;
        private System.Windows.Forms.Button btnLine;
        private System.Windows.Forms.Button btnEllipse;
        private System.Windows.Forms.Button btnCos;
        private System.Windows.Forms.Button btnText;
        private System.Windows.Forms.Button btnSin;
        private System.Windows.Forms.Button btnXStraight;
        private System.Windows.Forms.Button btnYStraight;
        private System.Windows.Forms.ToolStripButton tstripDelete;
        private System.Windows.Forms.ToolStripButton tstripCopy;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpChizma;
        private System.Windows.Forms.TabPage tpFormula;
        private System.Windows.Forms.PictureBox pbFormulaMain;
        private System.Windows.Forms.TextBox tbxFormula;
        private System.Windows.Forms.ToolStrip toolStripFormula;
        private System.Windows.Forms.ToolStripComboBox tStcbxTur;
        private System.Windows.Forms.TreeView treeViewFormula;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TextBox tbxX;
        private System.Windows.Forms.TextBox tbxY;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnXQushish;
        private System.Windows.Forms.Button btnYQushish;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnInkor;
        private System.Windows.Forms.Button btnQabul;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnCopy;
    }
}
