namespace POC_man
{
    partial class Form1
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            textBoxNamn = new TextBox();
            comboBoxNivå = new ComboBox();
            buttonStart = new Button();
            labelInfo = new Label();
            timer = new System.Windows.Forms.Timer(components);
            SuspendLayout();
            // 
            // textBoxNamn
            // 
            textBoxNamn.Location = new Point(10, 8);
            textBoxNamn.Name = "textBoxNamn";
            textBoxNamn.Size = new Size(150, 23);
            textBoxNamn.TabIndex = 0;
            // 
            // comboBoxNivå
            // 
            comboBoxNivå.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxNivå.Items.AddRange(new object[] { "Lätt", "Medium", "Svår" });
            comboBoxNivå.Location = new Point(170, 8);
            comboBoxNivå.Name = "comboBoxNivå";
            comboBoxNivå.Size = new Size(100, 23);
            comboBoxNivå.TabIndex = 1;
            // 
            // buttonStart
            // 
            buttonStart.BackColor = SystemColors.Control;
            buttonStart.Location = new Point(280, 7);
            buttonStart.Name = "buttonStart";
            buttonStart.Size = new Size(80, 25);
            buttonStart.TabIndex = 2;
            buttonStart.Text = "Starta";
            buttonStart.Click += buttonStart_Click;
            // 
            // labelInfo
            // 
            labelInfo.ForeColor = Color.White;
            labelInfo.Location = new Point(10, 36);
            labelInfo.Name = "labelInfo";
            labelInfo.Size = new Size(550, 20);
            labelInfo.TabIndex = 3;
            labelInfo.Text = "Skriv ditt namn, välj en nivå och tryck på Starta.";
            // 
            // timer
            // 
            timer.Tick += timer_Tick;
            // 
            // Form1
            // 
            BackColor = Color.Black;
            Controls.Add(textBoxNamn);
            Controls.Add(comboBoxNivå);
            Controls.Add(buttonStart);
            Controls.Add(labelInfo);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "Form1";
            Text = "POC-man";
            FormClosed += Form1_FormClosed;
            Paint += Form1_Paint;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        internal TextBox textBoxNamn;
        internal ComboBox comboBoxNivå;
        internal Button buttonStart;
        internal Label labelInfo;
        internal System.Windows.Forms.Timer timer;
    }
}
