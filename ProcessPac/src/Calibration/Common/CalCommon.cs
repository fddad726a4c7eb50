/*
 * Supplies the WPF binding helpers for the calibration screens. One-way value converters turn a
 * selected calibration type or template into lists built by a new CalibrationInfo, and a
 * multi-value converter collects target names across calls. DoubleUpDownHelper keeps length fields
 * in SI units. RoutineNameValidator checks routine names. DoubleUpDownHelper first needs
 * InitialiseTagForEachDoubleUpDownControl on a control, because its other methods read the
 * DoubleUpDownTag stored in Tag; without that tag they leave the control unchanged.
 * TargetLabelToNewTargetNameConverter keeps its lists in instance fields, so one converter
 * instance carries state from one binding update to the next.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Data;
using ABB.Robotics.Math;
using ProcessPac.Calibration.Data;
using ProcessPac.Calibration.UI;
using ProcessPac.InstTemplates;
using ProcessPac.ObjectLogic;
using ProcessPac.ppSupport;

namespace ProcessPac.Calibration.Common
{
    /// <summary>
    /// Maps a CalibrationType to its instruction templates but leaves out any template whose
    /// DescriptionName contains "Multi". string.Contains compares case-sensitively, so a name with
    /// "multi" in lower case is kept.
    /// </summary>
    public class TypeToTemplateCollectionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            CalibrationType items = (CalibrationType)value;

            CalibrationInfo calibrationInfo = new CalibrationInfo();
            PpActionInstructionTemplates allTemplates = calibrationInfo.GetTemplatesByCalibrationType(items);

            // The kept templates are copied into a new collection, and nothing is removed from
            // allTemplates, so the collection returned by GetTemplatesByCalibrationType is left as
            // it was.
            PpActionInstructionTemplates allTemplatesNoMuli = new PpActionInstructionTemplates();
            for (int i = 0; i < allTemplates.Count; i++)
            {
                if (!allTemplates[i].DescriptionName.Contains("Multi"))
                {
                    allTemplatesNoMuli.Add(allTemplates[i]);
                }
            }

            return allTemplatesNoMuli;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            return null;
        }
    }

    /// <summary>
    /// Returns the target labels of the bound template, or null while no template is selected, so
    /// the bound list is empty until a choice is made.
    /// </summary>
    public class TemplateToTargetsCollectionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            PpActionInstructionTemplate items = (PpActionInstructionTemplate)value;
            if (items == null) return null;

            CalibrationInfo calibrationInfo = new CalibrationInfo();
            return calibrationInfo.GetTargetLabelsByTemplate(items);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            return null;
        }
    }

    /// <summary>
    /// Works the same way as the converter above but returns the template's move instructions
    /// instead of its target labels.
    /// </summary>
    public class TemplateToMoveInstructionsCollectionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            PpActionInstructionTemplate items = (PpActionInstructionTemplate)value;
            if (items == null) return null;

            CalibrationInfo calibrationInfo = new CalibrationInfo();
            return calibrationInfo.GetMoveInstructionsByTemplate(items);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            return null;
        }
    }

    /// <summary>
    /// Produces the list of target names offered for one target label. values[0] must be the
    /// PpInstructionArgumentData label and values[1] the CalibrationInfo, and either being null
    /// gives null. The list builds up over calls and is emptied when the CalibrationInfo's Template
    /// differs from the one last seen.
    /// </summary>
    public class TargetLabelToNewTargetNameConverter : IMultiValueConverter
    {
        /// <summary>
        /// These fields outlive a single Convert call, and the same allTargets instance is returned
        /// every time, so every binding that shares this converter instance sees one growing list.
        /// </summary>
        List<string> allTargets = new List<string>();
        List<PpInstructionArgumentData> targetLabels = new List<PpInstructionArgumentData>();
        PpActionInstructionTemplate selectedTemplate;
        public object Convert(object[] values, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            PpInstructionArgumentData targetLabel = (PpInstructionArgumentData)values[0];
            CalibrationInfo calInfo = (CalibrationInfo)values[1];

            if (targetLabel == null || calInfo == null) return null;

            string targetName;

            // In edit mode (the static UCSelect.bEdit) GetTargetLabelsByTemplate is called before
            // AllTargetInfos is read, and its return value is discarded. The names of all existing
            // TargetInfos are then merged in. Because selectedTemplate is set to calInfo.Template
            // here, the change test below finds no change in edit mode and these names are kept.
            if (UCSelect.bEdit)
            {
                selectedTemplate = calInfo.Template;
                calInfo.GetTargetLabelsByTemplate(selectedTemplate);
                foreach (TargetInfo targetInfo in calInfo.AllTargetInfos)
                {
                    if (!allTargets.Contains(targetInfo.Target.Name))
                    {
                        allTargets.Add(targetInfo.Target.Name);
                    }
                }
            }

            // if the user change the calibration Template, we will refresh the allTargets
            if (selectedTemplate != calInfo.Template)
            {
                selectedTemplate = calInfo.Template;
                calInfo.IsTemplateChanged = true;
            }
            else
            {
                calInfo.IsTemplateChanged = false;
            }

            // A template change empties the local lists and also the CalibrationInfo's
            // AllTargetInfos. Names left from the previous template are dropped before this
            // label's name is added.
            if (calInfo.IsTemplateChanged)
            {
                allTargets.Clear();
                targetLabels.Clear();
                calInfo.AllTargetInfos.Clear();

            }
         
            if (!targetLabels.Contains(targetLabel))
            {
                targetLabels.Add(targetLabel);
            }

            // The label's name goes into both the returned list and calInfo.Targets. Targets is
            // created on first use, and both lists skip duplicates through Contains.
            targetName = calInfo.GetTargetName(targetLabel);
            if (!allTargets.Contains(targetName))
            {
                allTargets.Add(targetName);
            }

            if(calInfo.Targets == null)
            {
                calInfo.Targets = new ObservableCollection<string>();
            }

            if (!calInfo.Targets.Contains(targetName))
            {
                calInfo.Targets.Add(targetName);
            }

            // update the allTargets
            if ( allTargets.Count != calInfo.AllTargetInfos.Count)
            {
                foreach (var item in calInfo.AllTargetInfos)
                {
                    if (!allTargets.Contains(item.Target.Name))
                    {
                        allTargets.Add(item.Target.Name);
                    }
                }
            }
            return allTargets;
        }


        public object[] ConvertBack(object value, Type[] targetTypes,
            object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    #region Tag with EditingFlag, UpdatingFlag, MathExpressionObject

    /// <summary>
    /// Stored in a DoubleUpDown's Tag. MathExpressionObject is the last normalised expression, and
    /// GetValidateValue compares Text with it. EditingFlag becomes true once SetMathExpression has
    /// run for the control and is never reset in this code. UpdatingFlag is true while the helper
    /// itself writes Text or Value.
    /// </summary>
    public class DoubleUpDownTag
    {
        public MathExpression MathExpressionObject { get; set; }
        public bool EditingFlag { get; set; }
        public bool UpdatingFlag { get; set; }
        public DoubleUpDownTag()
        {
        }
    }

    public class DoubleUpDownHelper
    {
        private const string DEFAULT_TEXTVALUE = "0.0";
        /// <summary>
        /// The length quantity whose active unit converts between the SI value kept in Value and
        /// the unit number the user sees in Text.
        /// </summary>
        ABB.Robotics.RobotStudio.Quantity objQuantity = null;
        public DoubleUpDownHelper()
        {
            objQuantity = ABB.Robotics.RobotStudio.Quantity.GetBuiltinQuantity(ABB.Robotics.RobotStudio.BuiltinQuantity.Length);
        }
        /// <summary>
        /// Initialises the tag of the given control object.
        /// </summary>
        /// <param name="ctrlObject"></param>
        public void InitialiseTagForEachDoubleUpDownControl(Xceed.Wpf.Toolkit.DoubleUpDown ctrlObject)
        {
            if (ctrlObject == null)
                return;

            // A tag with no expression makes the next GetValidateValue parse and normalise Text
            // from scratch.
            ctrlObject.Tag = new DoubleUpDownTag() { MathExpressionObject = null, EditingFlag = false, UpdatingFlag = false };
        }

        /// <summary>
        /// Sets the MathExpressionObject for the given control object.
        /// </summary>
        /// <param name="ctrlObject"></param>
        public void SetMathExpression(Xceed.Wpf.Toolkit.DoubleUpDown ctrlObject)
        {
            try
            {
                DoubleUpDownTag tagObject = (DoubleUpDownTag)ctrlObject.Tag;
                // Runs at most once per tag: EditingFlag is set on entry and not cleared here, so
                // later calls skip the whole block.
                if (tagObject != null && !tagObject.EditingFlag)
                {
                    tagObject.EditingFlag = true;
                    tagObject.UpdatingFlag = true;

                    // An empty field becomes "0.0", so it is parsed as zero and never left blank.
                    if (String.IsNullOrEmpty(ctrlObject.Text))
                    {
                        ctrlObject.Text = DEFAULT_TEXTVALUE;
                    }

                    if (!String.IsNullOrEmpty(ctrlObject.Text))
                    {
                        MathExpression objMathExp = new MathExpression(ctrlObject.Text);

                        // convert to SI for internal consistency
                        double valueDouble = objQuantity.ActiveMeasuringUnit.ConvertToSI(objMathExp.Evaluate());
                        ctrlObject.Value = valueDouble;

                        // always display at max precision to avoid rounding azzumption of user input
                        objMathExp = new MathExpression(objQuantity.ActiveMeasuringUnit.ConvertFromSI(valueDouble),
                                                    objQuantity.ActiveMeasuringUnit.EditDecimals);

                        tagObject.MathExpressionObject = objMathExp;
                        ctrlObject.Text = objMathExp.ExpressionString;
                    }
                    tagObject.UpdatingFlag = false;
                }
            }
            catch (Exception err)
            {

            }
        }


        /// <summary>
        /// Modify Position x, y, z, and rot value here and output new value on field
        /// </summary>
        /// <param name="ctrlObject"></param>
        public void ValidateSetPositionValue(Xceed.Wpf.Toolkit.DoubleUpDown ctrlObject)
        {
            try
            {
                // Acts only when Value is non-null and GetValidateValue reports a changed, valid
                // entry. Text then gets the reformatted string, and Value is recomputed from it in
                // SI.
                if (ctrlObject.Value != null)
                {
                    string outputText;
                    DoubleUpDownTag tagObject = (DoubleUpDownTag)ctrlObject.Tag;
                    if(GetValidateValue(out outputText,ctrlObject))
                    {
// Get new value
                        tagObject.UpdatingFlag = true;

                        ctrlObject.Text = outputText;
                        ctrlObject.Value = objQuantity.ActiveMeasuringUnit.ConvertToSI(Convert.ToDouble(ctrlObject.Text));

                        tagObject.UpdatingFlag = false;
                    }
                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// Gets a valid input value based on user's input validation against the set unit display precision.
        /// </summary>
        /// <param name="outputText"></param>
        /// <returns></returns>
        private bool GetValidateValue(out string outputText, Xceed.Wpf.Toolkit.DoubleUpDown ctrlObject)
        {
            // Returns true only when Text differs from the cached expression string and the newly
            // built expression reports IsValid. In every other case outputText stays empty and the
            // caller changes nothing.
            bool bInputValid = false;
            double valueDouble = 0.0;

            outputText = String.Empty;

            DoubleUpDownTag tagObject = (DoubleUpDownTag)ctrlObject.Tag;
            MathExpression objMathExp;

            // With no cached expression yet, Text is parsed, stored in SI and normalised the same
            // way SetMathExpression does it. The comparison below then sees the rewritten text and
            // finds no change.
            if (tagObject.MathExpressionObject == null)
            {
                tagObject.UpdatingFlag = true;
                objMathExp = new MathExpression(ctrlObject.Text);
                // convert to SI for internal consistency
                valueDouble = objQuantity.ActiveMeasuringUnit.ConvertToSI(objMathExp.Evaluate());
                ctrlObject.Value = valueDouble;

                // always display at max precision to avoid rounding azzumption of user input
                objMathExp = new MathExpression(objQuantity.ActiveMeasuringUnit.ConvertFromSI(valueDouble),
                                            objQuantity.ActiveMeasuringUnit.EditDecimals);

                tagObject.MathExpressionObject = objMathExp;
                ctrlObject.Text = objMathExp.ExpressionString;
                tagObject.UpdatingFlag = false;
            }

            // Validate input
            if (tagObject.MathExpressionObject.ExpressionString != ctrlObject.Text)
            {
                objMathExp = new MathExpression(ctrlObject.Text);
                valueDouble = objQuantity.ActiveMeasuringUnit.ConvertToSI(objMathExp.Evaluate());

                tagObject.UpdatingFlag = true;

                objMathExp = new MathExpression(objQuantity.ActiveMeasuringUnit.ConvertFromSI(valueDouble),
                                            objQuantity.ActiveMeasuringUnit.EditDecimals);

                // Handle Rounding Issue after conversion.
               outputText = (tagObject.EditingFlag) ? objMathExp.ExpressionString : GetNonEditDisplayString(valueDouble);

                tagObject.MathExpressionObject = objMathExp;

                tagObject.UpdatingFlag = false;

                bInputValid = tagObject.MathExpressionObject.IsValid ? true : false;
            }

            return bInputValid;
        }

        private string GetNonEditDisplayString(double val)
        {
            // Returns the active unit's formatted display string for an SI value.
            string formatedValueString = objQuantity.ActiveMeasuringUnit.ConvertFromSIToDisplayString(val);

            double numericValue = objQuantity.ActiveMeasuringUnit.ConvertFromSI(val);
            bool bValueIsRounded = DisplayValueIsRounded(numericValue, objQuantity.ActiveMeasuringUnit.EditDecimals);

            return formatedValueString;
        }

        private bool DisplayValueIsRounded(double numericValue, int numDisplayDecimals)
        {
            // Compares the value rounded to numDisplayDecimals with the value rounded to 14
            // places. Example: 1.23456 with 3 decimals gives 1.235 against 1.23456, a difference
            // of 0.00044, so the result is true. For 1.5 the result is false.
            if (double.IsInfinity(numericValue))
            {
                return false;
            }
            try
            {
                // Confirm that the user input value was valid format.
                // This is irregardless if the input was rounded.
                // Format the values and compare to ~14 as the Editbox as defined in IPM is is 15 chars in length.
                decimal myNumberDisplay = Decimal.Round((new decimal(numericValue)), numDisplayDecimals);
                decimal myNumber15 = Decimal.Round((new decimal(numericValue)), 14);
                return (Convert.ToDouble(Math.Abs(myNumberDisplay - myNumber15), System.Threading.Thread.CurrentThread.CurrentCulture) > 0.0);

            }
            catch (Exception ex)
            {
                // Reached when the decimal constructor cannot hold the value, for example NaN or a
                // magnitude beyond decimal range, or when the decimal count is outside what
                // Decimal.Round accepts. All of these report false.
                return false;
            }
        }
    }

    #endregion


    #region Validation
    /// <summary>
    /// Rejects an empty routine name. When the browser tool window holds a PpBrowser with a current
    /// task, it also rejects any name that task says is not a valid RAPID name in its scope.
    /// </summary>
    class RoutineNameValidator : ValidationRule
    {

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            LgTask currentTask = null;

            // A null value passes, while an empty string fails further down.
            if (value == null)
                return ValidationResult.ValidResult;

            string routineName = value.ToString();

            // Without the browser window, its control or a current task, currentTask stays null
            // and only the empty check applies.
            if (MainClass.BrowserToolWindow != null)
            {
                if (MainClass.BrowserToolWindow.Control != null)
                {
                    PathViews.PpBrowser ppBrowser = MainClass.BrowserToolWindow.Control as PathViews.PpBrowser;
                    if (ppBrowser != null)
                    {
                        currentTask = ppBrowser.CurrentLgTask;
                    }
                }
            }
            if (string.IsNullOrEmpty(routineName))
            {
                return new ValidationResult(false, ProcessPac.Resources.ppText.MSG_CalibrationEmptyRoutineName);
            }

            if (currentTask != null && !currentTask.Task.IsValidRapidNameInTaskScope(routineName))
            {
                return new ValidationResult(false, ProcessPac.Resources.ppText.MSG_CalibrationInvalidRoutineName);
            }

            return ValidationResult.ValidResult;
        }
    }
    #endregion
}
