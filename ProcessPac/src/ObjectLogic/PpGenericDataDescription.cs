/*
 * Describes one RAPID data item, with its type, name, initial expression, storage type, array
 * length and module, together with the module it is synchronized to. The three boolean sync fields
 * act as one setting: SyncToModuleSetting maps them to 1 for none, 2 program, 3 process data and 4
 * calibration data, with program, then process data, then calibration taking precedence when
 * several are set. Constructors build it from explicit values, from an existing generic data
 * declaration, or from a robtarget or jointtarget, whose current values are formatted into a RAPID
 * literal with invariant culture. Lists sort these descriptions by DataName through CompareTo.
 */
using System;
using System.Globalization;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;

namespace ProcessPac.ObjectLogic
{

	public class PpGenericDataDescription : IComparable
	{
		public bool SyncToProgramModule = false;
		/// <summary>
		/// With these defaults, a description from the parameterless constructor syncs to the
		/// process data module (setting 3) in Module1.
		/// </summary>
		public bool SyncToProcDataModule = true;
		public string ModuleName = "Module1";
		public bool SyncToCalibDataModule = false;
		/// <summary>
		/// Stored as an int and cast to RapidStorageType wherever a declaration or display string
		/// needs it.
		/// </summary>
		public int RapidStorageType = 0;
		public string DataType;
		public string DataName;
		/// <summary>
		/// Zero or less describes a single value; a positive length makes the created declaration a
		/// one-dimensional array.
		/// </summary>
		public int ArrayLength;
		public string Expression;    // Initial expression of the data, e.g. "0"
		public bool CanBeModifed;

		/// <summary>
		/// Reported through SyncAsInline only when _SyncAsInlineEnabled is true, which only the
		/// target constructors set.
		/// </summary>
		private bool _SyncAsInline = false;
		private bool _SyncAsInlineEnabled = false;

		public PpGenericDataDescription()
		{
		}

		/// <summary>
		/// Sets CanBeModifed to true, resets ModuleName to Module1 and clears the calibration flag,
		/// so these descriptions never reach setting 4 unless changed later.
		/// </summary>
		public PpGenericDataDescription(bool SyncToProgramModule, bool SyncToProcDataModule, 
                                        int RapidStorageType, string DataType, string DataName, string Expression, int ArrayLength)
		{
			this.SyncToProgramModule = SyncToProgramModule;
			this.SyncToProcDataModule = SyncToProcDataModule;
			SyncToCalibDataModule = false;
			this.RapidStorageType = RapidStorageType;
			this.DataType = DataType;
			this.DataName = DataName;
			this.Expression = Expression;
			this.ArrayLength = ArrayLength;
			ModuleName = "Module1";
			CanBeModifed = true;
		}

		public PpGenericDataDescription(bool SyncToProgramModule, bool SyncToProcDataModule, 
            int RapidStorageType, string DataType, string DataName, string Expression, int ArrayLength, bool CanBeModifed)
		{
			this.SyncToProgramModule = SyncToProgramModule;
			this.SyncToProcDataModule = SyncToProcDataModule;
			SyncToCalibDataModule = false;
			this.RapidStorageType = RapidStorageType;
			this.DataType = DataType;
			this.DataName = DataName;
			this.Expression = Expression;
			this.ArrayLength = ArrayLength;
			ModuleName = "Module1";
			this.CanBeModifed = CanBeModifed;
		}

		/// <summary>
		/// Copies name, type, storage type, expression and module from an existing declaration and
		/// reads its sync setting through LgGenericDataDeclaration, whose constructor casts the
		/// declaration's parent to RsTask.
		/// </summary>
		public PpGenericDataDescription(RsGenericDataDeclaration GenericDataDeclaration)
		{
            // read module info..
            LgGenericDataDeclaration lgGenericDataDeclarationObject = new LgGenericDataDeclaration(GenericDataDeclaration);
            // Only 1 to 4 are handled; any other stored value leaves the field defaults, program
            // off and process data on, so it reads back as setting 3.
            switch (lgGenericDataDeclarationObject.SyncToModuleSetting)
            {
                case 2: // program..
                    SyncToProgramModule = true;
                    SyncToProcDataModule = false;
                    SyncToCalibDataModule = false;
                    break;
                case 3: // procdata..
                    SyncToProgramModule = false;
                    SyncToProcDataModule = true;
                    SyncToCalibDataModule = false;
                    break;
                case 4: // CalibData..
                    SyncToProgramModule = false;
                    SyncToProcDataModule = false;
                    SyncToCalibDataModule = true;
                    break;
                case 1: // nothing..
                    SyncToProgramModule = false;
                    SyncToProcDataModule = false;
                    SyncToCalibDataModule = false;
                    break;
            }
			RapidStorageType = (int)GenericDataDeclaration.StorageType;
            DataType = GenericDataDeclaration.DataType;
			DataName = GenericDataDeclaration.Name;
			Expression = GenericDataDeclaration.InitialExpression;
			// ArrayLength is set to 0 whatever the declaration's dimensions, so a Copy of this
			// description describes a single value.
			ArrayLength = 0;
			ModuleName = GenericDataDeclaration.ModuleName;
			CanBeModifed = true;
		}

		/// <summary>
		/// Builds a read-only description of a robtarget whose Expression is a RAPID literal of the
		/// form [[x,y,z],[q1,q2,q3,q4],[cf1,cf4,cf6,cfx],[a,b,c,d,e,f]].
		/// </summary>
		public PpGenericDataDescription(RsTarget Target)
		{
            // read module info..
            LgTarget lgTarget = new LgTarget(Target);
            // Unlike the declaration constructor, values other than 2 to 4 fall to default and
            // clear all three flags.
            switch (lgTarget.SyncToModuleSetting)
            {
                case 2: // program..
                    SyncToProgramModule = true;
                    SyncToProcDataModule = false;
                    SyncToCalibDataModule = false;
                    break;
                case 3: // procdata..
                    SyncToProgramModule = false;
                    SyncToProcDataModule = true;
                    SyncToCalibDataModule = false;
                    break;
                case 4: // CalibData..
                    SyncToProgramModule = false;
                    SyncToProcDataModule = false;
                    SyncToCalibDataModule = true;
                    break;
                default: // nothing..
                    SyncToProgramModule = false;
                    SyncToProcDataModule = false;
                    SyncToCalibDataModule = false;
                    break;
            }
			_SyncAsInlineEnabled = true;
			CanBeModifed = false;		// can not be modified in the treeview
			
			_SyncAsInline = lgTarget.Target.RobTarget.IsInline;
			RapidStorageType = (int)lgTarget.Target.RobTarget.StorageType;
			DataType = lgTarget.Target.RobTarget.TypeDisplayName;
			DataName = lgTarget.Target.RobTarget.Name;

			// The translation is scaled by 1000 and rounded to four decimals, e.g. 0.5 and
			// 1.23456789 become 500 and 1234.5679.
			ABB.Robotics.Math.Vector3 v = lgTarget.Target.RobTarget.Frame.Matrix.Translation.Multiply(1000);
			double vX = System.Math.Round(v.x, 4);
			double vY = System.Math.Round(v.y, 4);
			double vZ = System.Math.Round(v.z, 4);

			Expression = "[[" + vX.ToString(CultureInfo.InvariantCulture) + "," + vY.ToString(CultureInfo.InvariantCulture) + "," + vZ.ToString(CultureInfo.InvariantCulture) + "]";

			// Quaternion parts are rounded to six decimals, e.g. 0.7071067812 becomes 0.707107.
			double q1 = System.Math.Round(lgTarget.Target.RobTarget.Frame.Matrix.Quaternion.q1, 6);
			double q2 = System.Math.Round(lgTarget.Target.RobTarget.Frame.Matrix.Quaternion.q2, 6);
			double q3 = System.Math.Round(lgTarget.Target.RobTarget.Frame.Matrix.Quaternion.q3, 6);
			double q4 = System.Math.Round(lgTarget.Target.RobTarget.Frame.Matrix.Quaternion.q4, 6);

			// ToString uses the invariant culture, so no commas appear inside these numbers to
			// clash with the separators.
			Expression += ",[" + q1.ToString(CultureInfo.InvariantCulture) + "," + q2.ToString(CultureInfo.InvariantCulture) + "," + q3.ToString(CultureInfo.InvariantCulture) + "," + q4.ToString(CultureInfo.InvariantCulture) + "]";

			int Cf1 = lgTarget.Target.RobTarget.ConfigurationData.Cf1;
			int Cf4 = lgTarget.Target.RobTarget.ConfigurationData.Cf4;
			int Cf6 = lgTarget.Target.RobTarget.ConfigurationData.Cf6;
			int Cfx = lgTarget.Target.RobTarget.ConfigurationData.Cfx;

			Expression += ",[" + Cf1.ToString() + "," + Cf4.ToString() + "," + Cf6.ToString() + "," + Cfx.ToString() + "]";

			// External axes go through pvExtAxToString, so each is rounded to three decimals
			// except the exact value 9E+09.
			ExternalAxisValues exValues = lgTarget.Target.RobTarget.GetExternalAxes(false);
			string eax_a = this.pvExtAxToString(exValues.Eax_a);
			string eax_b = this.pvExtAxToString(exValues.Eax_b);
			string eax_c = this.pvExtAxToString(exValues.Eax_c);
			string eax_d = this.pvExtAxToString(exValues.Eax_d);
			string eax_e = this.pvExtAxToString(exValues.Eax_e);
			string eax_f = this.pvExtAxToString(exValues.Eax_f);

			Expression += ",[" + eax_a + "," + eax_b + "," + eax_c + "," + eax_d + "," + eax_e + "," + eax_f + "]]";
			ArrayLength = 0;
            // get module info..
            ModuleName = lgTarget.Target.RobTarget.ModuleName;
		}

		/// <summary>
		/// Builds a read-only jointtarget description whose Expression has the form
		/// [[r1,...,r6],[a,...,f]], with the robot axes formatted the same way as the external
		/// axes.
		/// </summary>
		public PpGenericDataDescription(RsJointTarget JointTarget)
		{
            // read module info..
            LgPpJointTarget lgJointTarget = new LgPpJointTarget(JointTarget);
            switch (lgJointTarget.SyncToModuleSetting)
            {
                case 2: // program..
                    SyncToProgramModule = true;
                    SyncToProcDataModule = false;
                    SyncToCalibDataModule = false;
                    break;
                case 3: // procdata..
                    SyncToProgramModule = false;
                    SyncToProcDataModule = true;
                    SyncToCalibDataModule = false;
                    break;
                case 4: // CalibData..
                    SyncToProgramModule = false;
                    SyncToProcDataModule = false;
                    SyncToCalibDataModule = true;
                    break;
                default: // nothing..
                    SyncToProgramModule = false;
                    SyncToProcDataModule = false;
                    SyncToCalibDataModule = false;
                    break;
            }
			_SyncAsInlineEnabled = true;
			CanBeModifed = false;		// can not be modified in the treeview
			
			_SyncAsInline = lgJointTarget.JointTarget.IsInline;
			RapidStorageType = (int)lgJointTarget.JointTarget.StorageType;
			DataType = lgJointTarget.JointTarget.TypeDisplayName;
			DataName = lgJointTarget.JointTarget.Name;

			RobotAxisValues robValues = lgJointTarget.JointTarget.GetRobotAxes(false);
			string rax_1 = this.pvExtAxToString(robValues.Rax_1);
			string rax_2 = this.pvExtAxToString(robValues.Rax_2);
			string rax_3 = this.pvExtAxToString(robValues.Rax_3);
			string rax_4 = this.pvExtAxToString(robValues.Rax_4);
			string rax_5 = this.pvExtAxToString(robValues.Rax_5);
			string rax_6 = this.pvExtAxToString(robValues.Rax_6);

			Expression = "[[" + rax_1.ToString() + "," + rax_2.ToString() + "," + rax_3.ToString() + "," + rax_4.ToString() + "," + rax_5.ToString() + "," + rax_6.ToString() + "]";

			ExternalAxisValues exValues = lgJointTarget.JointTarget.GetExternalAxes(false);
			string eax_a = this.pvExtAxToString(exValues.Eax_a);
			string eax_b = this.pvExtAxToString(exValues.Eax_b);
			string eax_c = this.pvExtAxToString(exValues.Eax_c);
			string eax_d = this.pvExtAxToString(exValues.Eax_d);
			string eax_e = this.pvExtAxToString(exValues.Eax_e);
			string eax_f = this.pvExtAxToString(exValues.Eax_f);

			Expression += ",[" + eax_a + "," + eax_b + "," + eax_c + "," + eax_d + "," + eax_e + "," + eax_f + "]]";
			ArrayLength = 0;
            // get module info..
            ModuleName = lgJointTarget.JointTarget.ModuleName;
		}

		/// <summary>
		/// Rounds to three decimals with invariant culture, e.g. 12.34567 gives 12.346; the exact
		/// value 9.0E+09 is returned as 9E+09, since rounding and formatting it would print
		/// 9000000000.
		/// </summary>
		private string pvExtAxToString(double ExtAxtValue)
		{
			if (ExtAxtValue == 9.0E+09) return "9E+09";
			return System.Math.Round(ExtAxtValue, 3).ToString(CultureInfo.InvariantCulture);
		}

		public override string ToString()
		{
            // The sync flags override ModuleName in the order program, process data, calibration,
            // e.g. process data sync gives <ProcessData>  storage  name := expression; only with
            // no flag set does the real module name appear.
            string strModule = this.ModuleName;
            if (this.SyncToProgramModule == true)
            {
                strModule = "ProgramData";
            }
            else if (this.SyncToProcDataModule == true)
            {
                strModule = "ProcessData";
            }
            else if (this.SyncToCalibDataModule == true)
            {
                strModule = "CalibData";
            }
			ABB.Robotics.RobotStudio.Stations.RapidStorageType storageType = (ABB.Robotics.RobotStudio.Stations.RapidStorageType)this.RapidStorageType;

			return "<" + strModule + ">  " + storageType.ToString() + "  " + this.DataName + " := " + this.Expression;
		}

		public bool SyncAsInlineEnabled
		{
			get
			{
				return _SyncAsInlineEnabled;
			}
		}

		public bool SyncAsInline
		{
			get
			{
				// True only for target-derived descriptions whose inline flag is set; the setter
				// stores the value even when disabled, where it stays hidden.
				return (_SyncAsInlineEnabled && _SyncAsInline);
			}
			set
			{
				_SyncAsInline = value;
			}
		}

        public int SyncToModuleSetting
        {
            get
            {
                // With more than one flag set, the first true one in this order wins, e.g. program
                // and process data both true gives 2.
                if (this.SyncToProgramModule == true) return 2; // program..
                else if (this.SyncToProcDataModule == true) return 3; // procdata..
                else if (this.SyncToCalibDataModule == true) return 4; // CalibData..
                else return 1; // nothing..
            }
            set
            {
                // Any value other than 2, 3 or 4, including 1, clears all three flags.
                switch (value)
                {
                    case 2: // program..
                        this.SyncToProgramModule = true;
                        this.SyncToProcDataModule = false;
                        this.SyncToCalibDataModule = false;
                        break;
                    case 3: // procdata..
                        this.SyncToProgramModule = false;
                        this.SyncToProcDataModule = true;
                        this.SyncToCalibDataModule = false;
                        break;
                    case 4: // CalibData..
                        this.SyncToProgramModule = false;
                        this.SyncToProcDataModule = false;
                        this.SyncToCalibDataModule = true;
                        break;
                    default: // do not sync..
                        this.SyncToProgramModule = false;
                        this.SyncToProcDataModule = false;
                        this.SyncToCalibDataModule = false;
                        break;
                }
            }
        }

        public bool IsProgramManagerData
        {
            get
            {
                // Matches menudata, partdata and partadv ignoring case via ToLower; a null
                // DataType throws NullReferenceException.
                string strType = this.DataType.ToLower();
                if (strType == "menudata" || strType == "partdata" || strType == "partadv") return true;
                else return false;
            }
        }

		public PpGenericDataDescription Copy()
		{
			// Carries only the constructor arguments: CanBeModifed becomes true, ModuleName
			// becomes Module1, and the calibration and inline flags reset, so a setting-4
			// description copies as setting 1.
			return new PpGenericDataDescription(
                this.SyncToProgramModule, this.SyncToProcDataModule, this.RapidStorageType, this.DataType, this.DataName, this.Expression, this.ArrayLength);
		}

		public int CompareTo(object obj)
		{
			if(obj is PpGenericDataDescription)
			{
				PpGenericDataDescription tmpGenericDataDescription = (PpGenericDataDescription)obj;
				// Orders by DataName with the culture-sensitive string comparison; any other
				// object type throws ArgumentException.
				return this.DataName.CompareTo(tmpGenericDataDescription.DataName);
			}
			throw new ArgumentException("Object is not a ppModuleInfo");
		}
	}
}
