/*
 * Shows calibration points as named markups in a private station rendered in a 3D preview,
 * optionally together with a copy of a chosen part, and saves a picture of that view to disk.
 * UpdateControl fills the preview and records the tree node, file name and part, so it must run
 * before either screenshot method. DeactivateControl undoes everything UpdateControl added: it
 * takes the markups out of the private station and empties its components. The Capture button
 * writes the image next to the first IRC5 controller's files, while ScreenShot writes it to the
 * path of the calibration node.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.RobotStudio.Environment;

using ProcessPac.ppSupport;
using ProcessPac.TreeViewNodeData;
using ProcessPac.ObjectLogic;
using ProcessPac.Calibration.Data;
using ProcessPac.PathViews;

namespace ProcessPac.TreeViewForms
{
    public class FormCalibPtScreenShot : CommonFormInterface
    {
        /// <summary>
        /// Calibration tree node whose NodeCalibration tag receives the picture name in ScreenShot.
        /// It is set only by UpdateControl.
        /// </summary>
        private TreeNode _tr = null;
        /// <summary>
        /// Markups added to _stn by the latest UpdateControl, kept so RemoveMarks can take exactly
        /// those out again.
        /// </summary>
        private ArrayList _marks;
		private System.ComponentModel.IContainer components;
        private ProcessPac.PpSettingCtrl.UC3DView _uc3DView;
        private System.Windows.Forms.Button m_OK;

        private string _fileName = String.Empty;

        /// <summary>
        /// Private station shown in the preview. Markups and copied parts go here instead of into
        /// the active project's station.
        /// </summary>
        private Station _stn = new Station(false);

        private System.Windows.Forms.GroupBox ScreenShotGroup;

        /// <summary>
        /// Name of the part to copy into the preview. An empty string means no part.
        /// </summary>
        string _strSelectedPart = String.Empty;
        
        /// <summary>
        /// Unlike the header constructor, this one skips BuildControls, so the title and OK button
        /// keep their designer settings.
        /// </summary>
        public FormCalibPtScreenShot()
        {
            InitializeComponent();
        }

        public FormCalibPtScreenShot(string Header)
        {
            FormHeader = Header;
            InitializeComponent();
            BuildControls();
        }


        /// <summary>
        /// Does nothing before the first UpdateControl, when _marks is still null.
        /// </summary>
        void RemoveMarks()
        {
            if (_marks != null)
            {
                foreach (Markup mk in _marks)
                {
                    _stn.Markups.Remove(mk);
                }
            }

        }
        

        /// <summary>
        /// pts must have at least one element, and the type of pts[0] decides the branch, so every
        /// element must share that type or the foreach cast throws. Each point becomes a visible
        /// markup labelled with the text before the first "__": a target named P3__tool shows as
        /// P3. A name that splits to nothing, such as an empty name or one made only of
        /// underscores, makes two[0] throw, and the catch logs it and falls back to the full name.
        /// </summary>
        public void UpdateControl(ArrayList pts, TreeNode tr, string strFileName, string strSelectedPart)
        {
            _strSelectedPart = strSelectedPart;
            _fileName = strFileName;
            _tr = tr;

            _uc3DView.ActivateControl();

            _marks = new ArrayList();
            if (pts[0] is RsTarget) //for cartesian target 
            {
                foreach (RsTarget i in pts)
                {
                    Markup mark = new Markup();

                    string[] separators = {"__"};
                    string[] two = i.Name.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                    try
                    {
                        string strName = two[0];

                        mark.Name = strName;
                        mark.Text = strName;
                    }
                    catch
                    {
                        MainClass.OutputLog("FormCalibPtScreenShot_UpdataControl", "Invalid calibraiton point name.");
                        mark.Name = i.Name;
                        mark.Text = i.Name;
                   
                    }


                    
                    mark.Transform.GlobalMatrix = i.Transform.GlobalMatrix;
                    mark.Visible = true;

                    _stn.Markups.Add(mark);
                    _marks.Add(mark);
                

                }

            }
            else //for joint target
            {
                // j pairs each joint target with the matrix at the same position in
                // CalibrationInfo.JointTargetMatrices, so that list must follow the order of pts
                // and be at least as long.
                int j = 0;
                foreach (RsJointTarget i in pts)
                {
                    Markup mark = new Markup();

                    string[] separators = {"__"};
                    string[] two = i.Name.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                    try
                    {
                    string strName = two[0];

                    mark.Name = strName;
                    mark.Text = strName;
                    }
                    catch
                    {
                        MainClass.OutputLog("FormCalibPtScreenShot_UpdataControl", "Invalid calibraiton point name.");
                        mark.Name = i.Name;
                        mark.Text = i.Name;
                    
                    }
                    mark.Transform.GlobalMatrix = CalibrationInfo.JointTargetMatrices[j];
                    
                    j++;
                    mark.Visible = true;

                    _stn.Markups.Add(mark);
                    _marks.Add(mark);
                }
            }


            // The preview is pointed at _stn only after all markups are in it.
            _uc3DView.GraphicCtrl.RootObject = _stn;

            _uc3DView.GraphicCtrl.SetObjectVisible(_stn, true);


            _uc3DView.DisableGraphicPick();


            // The part is looked up by name in the active station, then in _stn. The first call
            // copies it into _stn, and later calls just make the existing copy visible. Any
            // exception here is swallowed, leaving the preview with markups only.
            try
            {
                if (_strSelectedPart != String.Empty)
                {

                    string name = _strSelectedPart;
                    GraphicComponent g1 = PpHelper.FindGCInStn(name);
                    if (g1 != null)
                    {
                        GraphicComponent g2 = PpHelper.FindGCInStn(name, _stn);
                        if (g2 == null)
                        {
                            g2 = g1.Copy() as GraphicComponent;
                            _stn.GraphicComponents.Add(g2);
                        }
                        else
                        {
                            _uc3DView.GraphicCtrl.SetObjectVisible(g2, true);
                        }

                        PpHelper.ExamineObjectBySize(_uc3DView.GraphicCtrl, g2);
                    }

                }
            }
            catch { };
        }

  


        /// <summary>
        /// Removing index 0 until the count is zero empties _stn without enumerating a collection
        /// that shrinks as it goes. The preview is deactivated last.
        /// </summary>
        public override void DeactivateControl()
        {
            RemoveMarks();
 

            while (_stn.GraphicComponents.Count > 0)
            {
                ABB.Robotics.RobotStudio.Stations.GraphicComponent g = _stn.GraphicComponents[0];
                _stn.GraphicComponents.Remove(g, true);
            }

            _uc3DView.DeactivateControl();
        }

        void BuildControls()
        {

            Text = FormHeader;
            InterfaceHelper.DefineButton(this, m_OK, (int)eInterfaceButtonType.OK, 10);
        }


        /// <summary>
        /// UpdateControl must run first so that _tr is set, and the node's tag must be a
        /// NodeCalibration. The picture name is stored on the node even when the file already
        /// exists, and an existing file is never overwritten.
        /// </summary>
        public void ScreenShot()
        {
            Bitmap bm = _uc3DView.GraphicCtrl.ScreenShot();

            NodeCalibration nc = _tr.Tag as NodeCalibration;

            nc.PictureName = _fileName;

            if (!File.Exists(nc.PictureFullName))
            {
                bm.Save(nc.PictureFullName);
            }
           

        }



        /// <summary>
        /// The file goes under a HOME folder in the base directory of the active station's first
        /// IRC5 controller, using the file name given to UpdateControl. As with ScreenShot, an
        /// existing file is kept.
        /// </summary>
        public void ScreenShot_NewCalibration()
        {
            Bitmap bm = _uc3DView.GraphicCtrl.ScreenShot(ScreenshotOptions.SceneOnly); //The background picture won't be shown

            
            LgController lgCtrl = new LgController(((Station)ABB.Robotics.RobotStudio.Project.ActiveProject).Irc5Controllers[0]);


            string strPath = Path.Combine(lgCtrl.BaseDirectory, "HOME");
            string strFilePath = Path.Combine(strPath,_fileName);

 
            if (!File.Exists(strFilePath))
            {
                bm.Save(strFilePath);
            }
            
        }





        #region ListView
        /// <summary>
        /// Checking an item copies the named part into _stn on first use or shows the existing
        /// copy. Unchecking only hides the copy, so checking it again reuses it. Errors are logged
        /// rather than raised.
        /// </summary>
        private void listView1_ItemChecked(object sender, ItemCheckedEventArgs e)
        {

            try
            {

                ListViewItem lvi = e.Item;

                string name = lvi.Text;

                GraphicComponent g1 = PpHelper.FindGCInStn(name);

                if (g1 != null)
                {
                    if (lvi.Checked)
                    {
                        GraphicComponent g2 = PpHelper.FindGCInStn(name, _stn);
                        if (g2 == null)
                        {
                            g2 = g1.Copy() as GraphicComponent;
                            _stn.GraphicComponents.Add(g2);
                        }
                        else
                        {
                            _uc3DView.GraphicCtrl.SetObjectVisible(g2, true);
                        }

                        PpHelper.ExamineObjectBySize(_uc3DView.GraphicCtrl, g2);

                    }

                    else
                    {
                        GraphicComponent g2 = PpHelper.FindGCInStn(name, _stn);
                        if (g2 != null)
                        {
                            _uc3DView.GraphicCtrl.SetObjectVisible(g2, false);

                        }
                    }
                }
            }
            catch (Exception ee)
            {
                MainClass.OutputLog("FormCalibPtScreenShot_checkedListBox_parts_ItemCheck", ee.Message);
            }

        }
        #endregion

        /// <summary>
        /// The Capture button saves through ScreenShot_NewCalibration, not through ScreenShot.
        /// </summary>
        private void m_OK_Click_1(object sender, EventArgs e)
        {
            ScreenShot_NewCalibration();
        }

 

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._uc3DView = new ProcessPac.PpSettingCtrl.UC3DView();
            this.m_OK = new System.Windows.Forms.Button();
            this.ScreenShotGroup = new System.Windows.Forms.GroupBox();
            this.ScreenShotGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // _uc3DView
            // 
            this._uc3DView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._uc3DView.AutoSize = true;
            this._uc3DView.ControlHeaderText = null;
            this._uc3DView.ControlVisibleFlag = true;
            this._uc3DView.GraphicCtrl = null;
            this._uc3DView.HelpTopic = null;
            this._uc3DView.LastWindowPosition = new System.Drawing.Point(0, 0);
            this._uc3DView.LastWindowSize = new System.Drawing.Size(0, 0);
            this._uc3DView.Location = new System.Drawing.Point(1, 6);
            this._uc3DView.Margin = new System.Windows.Forms.Padding(0);
            this._uc3DView.Name = "_uc3DView";
            this._uc3DView.ParentObject = null;
            this._uc3DView.Size = new System.Drawing.Size(347, 325);
            this._uc3DView.TabIndex = 0;
            this._uc3DView.UcDataChanged = false;
            this._uc3DView.UcSizable = false;
            this._uc3DView.UndoStepName = null;
            // 
            // m_OK
            // 
            this.m_OK.Location = new System.Drawing.Point(253, 343);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(103, 33);
            this.m_OK.TabIndex = 2;
            this.m_OK.Text = "Capture";
            this.m_OK.UseVisualStyleBackColor = true;
            this.m_OK.Click += new System.EventHandler(this.m_OK_Click_1);
            // 
            // ScreenShotGroup
            // 
            this.ScreenShotGroup.Controls.Add(this._uc3DView);
            this.ScreenShotGroup.Location = new System.Drawing.Point(5, 3);
            this.ScreenShotGroup.Name = "ScreenShotGroup";
            this.ScreenShotGroup.Size = new System.Drawing.Size(351, 334);
            this.ScreenShotGroup.TabIndex = 3;
            this.ScreenShotGroup.TabStop = false;
            // 
            // FormCalibPtScreenShot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(368, 388);
            this.Controls.Add(this.ScreenShotGroup);
            this.Controls.Add(this.m_OK);
            this.Name = "FormCalibPtScreenShot";
            this.Text = "FormCalibPtScreenShot";
            this.ScreenShotGroup.ResumeLayout(false);
            this.ScreenShotGroup.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
