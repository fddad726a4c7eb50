/*
 * Holds one weld case as a flat set of public fields and moves it to and from a text file named
 * indat.txt inside a case directory. The file is a sequence of key lines, each followed by its
 * value line; F5WireDiameterIndex and F5WireStandardIndex are each followed by two value lines.
 * Saving writes every field in a fixed order, quoting names and text values and leaving integers
 * bare. Loading walks the file, matches each key by name wherever it appears, and overwrites only
 * the fields it finds. Fields a load never reaches keep the same initializer values that the
 * parameterless constructor gives.
 */
namespace ProcessPac.InstTemplates
{
    /// <summary>
    /// Fields are public and callers read and write them directly. Nothing here validates them, so
    /// a value set in code is saved exactly as held, and this class never parses the text fields as
    /// numbers.
    /// </summary>
    public class ArcVirtualArcCaseFile
    {
        /// <summary>
        /// The integer fields from here to F5ProcessModeIndex have no initializer, so each starts
        /// at 0 unless the file supplies it. Each is saved as a bare integer line and parsed back
        /// with Convert.ToInt32.
        /// </summary>
        public int WPSindat;
        public int F3PowerSourceIndex;
        public int F3WeldCableIndex;
        public int F3WeldReturnIndex;
        public int F3WireFeedSystemIndex;
        public int F4MaterialIndex;
        public int F4WeldingClassIndex;
        public int F5WireTypeNameIndex;
        /// <summary>
        /// This is the second value read after the F5WireStandardIndex key, not a key of its own.
        /// It starts at 0, while its partner F5WireStandardIndex starts at 1.
        /// </summary>
        public int F5WireStandardIndex2;
        public int F5ShieldingGasIndex;
        public int F5ShieldingGasInputType;
        public int F5ProcessModeIndex;

        /// <summary>
        /// Loaded and saved like any other text field. A file that is read and saved again
        /// therefore keeps the version string it was read with, not this initializer.
        /// </summary>
        public string IndatVersion = "1.1.0001";
        /// <summary>
        /// Unlike the block above, these integer fields carry non-zero initial values, which apply
        /// whenever the file lacks their key.
        /// </summary>
        public int F3WeldingGunIndex = 3; 
        /// <summary>
        /// Numeric quantities from here on are kept as strings, such as "10.0". This class never
        /// parses them, so their exact text, including the decimal separator and trailing zeros,
        /// passes through load and save unchanged.
        /// </summary>
        public string F3WeldCableLength = "10.0";
        public string F3WeldReturnLength = "10.0"; 
        public string F3CableR = ""; 
        public string F3CableL = ""; 
        public string F4PlateThicknessPlate1 = "2.00";
        public string F4PlateThicknessPlate2 = "2.00";
        public int F4JointConfigurationIndex = 1;
        public int F4WeldPositionIndex = 1;
        public string F4WeldSizeThroat = "1.63";
        public string F4WeldSizeLeg = "2.30";
        /// <summary>
        /// F5WireDiameterIndex and F5WireDiameterIndex2 share one key in the file. That key line is
        /// followed by two integer lines: this field first, then the second. The two are always
        /// loaded and saved together.
        /// </summary>
        public int F5WireDiameterIndex = 1;
        public int F5WireDiameterIndex2 = 2;
        public int F5WireStandardIndex = 1;
        public string F5ShieldingGasPercent = "8.0";
        public string F6WeldSpeed = "11.30";
        public string F6WireFeedSpeed = "6.00";
        public string F6EE = "15.00";
        public string F6V = "17.50";
        public string F6DP = "20.0";
        public string F6TA = "-55.0";
        public string F6PD = "-20.0";
        /// <summary>
        /// The comma in this default needs no escaping, because each value occupies one whole line
        /// and nothing here splits a line on commas.
        /// </summary>
        public string F6Loc = "0,0"; 
        public string F6Gap = "0.00"; 
        public string F7OperationCost = "30.00";
        public string F7ConsumablePrice = "0.96";
        public string F7GasPrice = "0.0060";
        public string F7ElectricityCost = "0.050";
        public string F7MaintenanceCostRobotic = "10000";
        public string F7MaintenanceCostManual = "600";
        public string F7InvestmentCostRobotic = "39570";
        public string F7InvestmentCostManual = "1055";
        public string F7GasFlow = "13.5";
        public string F7ArcEfficiencyRobotic = "80.0";
        public string F7ArcEfficiencyManual = "20.0";
        public string F7InvestmentRobotic = "150000";
        public string F7PaybackTimeRobotic = "5.00";
        public string F7InterestRobotic = "10.00";
        public string F7InvestmentManual = "4000";
        public string F7PaybackTimeManual = "5.00";
        public string F7InterestManual = "10.00";
        public string F7ProductionTimeManual = "1650";
        public string F7ProductionTimeRobotic = "3500";
        public string F7WeldSpeedManual = "9.04";

        /// <summary>
        /// The F8 text fields all start empty except F8Polarity. Like the other text fields, they
        /// are only copied between the file and the object.
        /// </summary>
        public string F8WPSNo = "";
        public string F8Date = "";
        public string F8AdditionalSpecification = "";
        public string F8MadeBy = "";
        public string F8Customer = "";
        public string F8Project = "";
        public string F8Preheat = "";
        public string F8MaxInterpassTemperature = "";
        public string F8WeldingPlace = "";
        public string F8Backing = "";
        public string F8Fixture = "";
        public string F8GougingElectrod = "";
        public string F8ElectrodDiam = "";
        public string F8Gouging = "";
        public string F8GougingPreheat = "";
        public string F8AirPressure = "";
        public string F8Grinding = "";
        public string F8Tacking = "";
        public string F8TackingPreheat = "";
        public string F8LengthOfTacking = "";
        public string F8NoOfRunsInTacking = "";
        public string F8TackingPerMeter = "";
        public string F8TackingPosition = "";
        public string F8DryingOfConsumables = "";
        public string F8JointPrepar = "";
        public string F8Cleaning = "";
        public string F8Consumables = "";
        public string F8Classification = "";
        public string F8Polarity = "DC+";
        public string F8Weaving = "";
        public string F8PostTemperature = "";
        public string F8PostTemperatureDiff = "";
        public string F8HoldingTimeMin = "";
        public string F8HoldingTimeMax = "";

        /// <summary>
        /// Leaves every field at its initializer value and does not touch the disk. Call
        /// SaveIndatFile afterwards to create the file for a new case.
        /// </summary>
        public ArcVirtualArcCaseFile()
        {

        }

        /// <summary>
        /// Builds the case from indat.txt in CaseDirectory. It starts from the initializer defaults
        /// and overwrites a field each time its key is met. Because matching is by key, the order
        /// of pairs in the file does not matter, and a repeated key keeps its last value. No
        /// exception leaves this constructor: any failure ends reading, and the object keeps
        /// whatever was set up to that point.
        /// </summary>
        public ArcVirtualArcCaseFile(string CaseDirectory)
        {
            // The path is joined with a literal backslash rather than Path.Combine. It uses the
            // same expression as SaveIndatFile, so both methods address the same file.
            string InfoFile = CaseDirectory + "\\indat.txt";

            // Declared outside the try so the catch can close a reader that opened before the
            // failure. It stays null if opening the file itself throws, for example when the
            // directory has no indat.txt.
            System.IO.StreamReader sr = null;
            try
            {
                sr = new System.IO.StreamReader(InfoFile);
                string line;

                // Each pass consumes one key line, and the matched case consumes its value lines
                // with further ReadLine calls. The loop therefore stays aligned on key lines only
                // while every key is followed by the number of value lines its case reads.
                while ((line = sr.ReadLine()) != null)
                {
                    // Save writes each key wrapped in double quotes, but the case labels are bare
                    // names. A key therefore matches only when this helper returns it without
                    // those quotes. The string switch compares ordinally and is case-sensitive, so
                    // "f6ee" would not match F6EE.
                    string Type = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(line);

                    switch (Type)
                    {
                        case "IndatVersion":
                            // Text values pass through the same quote removal as keys, which
                            // reverses the quotes SaveIndatFile puts around them.
                            IndatVersion = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "WPSindat":
                            // Integer values are saved without quotes and parsed directly. A line
                            // "5" gives 5. A non-numeric or quoted line makes Convert.ToInt32
                            // throw, which ends loading in the catch below. A null line at end of
                            // file gives 0 instead of throwing.
                            WPSindat = System.Convert.ToInt32(sr.ReadLine());
                            break;

                        case "F3PowerSourceIndex":
                            F3PowerSourceIndex = System.Convert.ToInt32(sr.ReadLine());
                            break;

                        case "F3WeldingGunIndex":
                            // Replaces the initializer value 3 only when this key is present. A
                            // file without the key leaves 3 in place.
                            F3WeldingGunIndex = System.Convert.ToInt32(sr.ReadLine());
                            break;

                        case "F3WeldCableIndex":
                            F3WeldCableIndex = System.Convert.ToInt32(sr.ReadLine());
                            break;

                        case "F3WeldCableLength":
                            // The length is kept as the text between the quotes and is not
                            // converted. A value that is not a valid number is therefore accepted
                            // here without error.
                            F3WeldCableLength = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F3WeldReturnIndex":
                            F3WeldReturnIndex = System.Convert.ToInt32(sr.ReadLine());
                            break;

                        case "F3WeldReturnLength":
                            F3WeldReturnLength = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F3WireFeedSystemIndex":
                            F3WireFeedSystemIndex = System.Convert.ToInt32(sr.ReadLine());
                            break;

                        case "F3CableR":
                            F3CableR = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F3CableL":
                            F3CableL = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F4MaterialIndex":
                            F4MaterialIndex = System.Convert.ToInt32(sr.ReadLine());
                            break;

                        case "F4PlateThicknessPlate1":
                            F4PlateThicknessPlate1 = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F4PlateThicknessPlate2":
                            F4PlateThicknessPlate2 = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F4JointConfigurationIndex":
                            F4JointConfigurationIndex = System.Convert.ToInt32(sr.ReadLine());
                            break;

                        case "F4WeldPositionIndex":
                            F4WeldPositionIndex = System.Convert.ToInt32(sr.ReadLine());
                            break;

                        case "F4WeldSizeThroat":
                            F4WeldSizeThroat = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F4WeldSizeLeg":
                            F4WeldSizeLeg = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F4WeldingClassIndex":
                            F4WeldingClassIndex = System.Convert.ToInt32(sr.ReadLine());
                            break;

                        case "F5WireTypeNameIndex":
                            F5WireTypeNameIndex = System.Convert.ToInt32(sr.ReadLine());
                            break;

                        case "F5WireDiameterIndex":
                            F5WireDiameterIndex = System.Convert.ToInt32(sr.ReadLine());
                            // Reads a second integer line for the same key. For the lines
                            // "F5WireDiameterIndex", 3, 4, this sets F5WireDiameterIndex to 3 and
                            // F5WireDiameterIndex2 to 4. If only one number followed, this call
                            // would read the next key line, such as "F5WireStandardIndex" with its
                            // quotes, and Convert.ToInt32 would throw, ending the load.
                            F5WireDiameterIndex2 = System.Convert.ToInt32(sr.ReadLine());
                            break;

                        case "F5WireStandardIndex":
                            F5WireStandardIndex = System.Convert.ToInt32(sr.ReadLine());
                            // Uses the same two-line layout as the wire diameter case. Both lines
                            // must be present, or the pairing of keys and values is lost for the
                            // rest of the file.
                            F5WireStandardIndex2 = System.Convert.ToInt32(sr.ReadLine());
                            break;

                        case "F5ShieldingGasIndex":
                            F5ShieldingGasIndex = System.Convert.ToInt32(sr.ReadLine());
                            break;

                        case "F5ShieldingGasPercent":
                            F5ShieldingGasPercent = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F5ShieldingGasInputType":
                            F5ShieldingGasInputType = System.Convert.ToInt32(sr.ReadLine());
                            break;

                        case "F5ProcessModeIndex":
                            F5ProcessModeIndex = System.Convert.ToInt32(sr.ReadLine());
                            break;

                        case "F6WeldSpeed":
                            F6WeldSpeed = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F6WireFeedSpeed":
                            F6WireFeedSpeed = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F6EE":
                            F6EE = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F6V":
                            F6V = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F6DP":
                            F6DP = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F6TA":
                            F6TA = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F6PD":
                            F6PD = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F6Loc":
                            F6Loc = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F6Gap":
                            F6Gap = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F7OperationCost":
                            F7OperationCost = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F7ConsumablePrice":
                            F7ConsumablePrice = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F7GasPrice":
                            F7GasPrice = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F7ElectricityCost":
                            F7ElectricityCost = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F7MaintenanceCostRobotic":
                            F7MaintenanceCostRobotic = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F7MaintenanceCostManual":
                            F7MaintenanceCostManual = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F7InvestmentCostRobotic":
                            F7InvestmentCostRobotic = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F7InvestmentCostManual":
                            F7InvestmentCostManual = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F7GasFlow":
                            F7GasFlow = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F7ArcEfficiencyRobotic":
                            F7ArcEfficiencyRobotic = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F7ArcEfficiencyManual":
                            F7ArcEfficiencyManual = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F7InvestmentRobotic":
                            F7InvestmentRobotic = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F7PaybackTimeRobotic":
                            F7PaybackTimeRobotic = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F7InterestRobotic":
                            F7InterestRobotic = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F7InvestmentManual":
                            F7InvestmentManual = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F7PaybackTimeManual":
                            F7PaybackTimeManual = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F7InterestManual":
                            F7InterestManual = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F7ProductionTimeManual":
                            F7ProductionTimeManual = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F7ProductionTimeRobotic":
                            F7ProductionTimeRobotic = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F7WeldSpeedManual":
                            F7WeldSpeedManual = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8WPSNo":
                            F8WPSNo = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8Date":
                            F8Date = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8AdditionalSpecification":
                            F8AdditionalSpecification = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8MadeBy":
                            F8MadeBy = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8Customer":
                            F8Customer = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8Project":
                            F8Project = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8Preheat":
                            F8Preheat = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8MaxInterpassTemperature":
                            F8MaxInterpassTemperature = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8WeldingPlace":
                            F8WeldingPlace = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8Backing":
                            F8Backing = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8Fixture":
                            F8Fixture = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8GougingElectrod":
                            F8GougingElectrod = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8ElectrodDiam":
                            F8ElectrodDiam = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8Gouging":
                            F8Gouging = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8GougingPreheat":
                            F8GougingPreheat = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8AirPressure":
                            F8AirPressure = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8Grinding":
                            F8Grinding = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8Tacking":
                            F8Tacking = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8TackingPreheat":
                            F8TackingPreheat = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8LengthOfTacking":
                            F8LengthOfTacking = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8NoOfRunsInTacking":
                            F8NoOfRunsInTacking = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8TackingPerMeter":
                            F8TackingPerMeter = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8TackingPosition":
                            F8TackingPosition = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8DryingOfConsumables":
                            F8DryingOfConsumables = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8JointPrepar":
                            F8JointPrepar = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8Cleaning":
                            F8Cleaning = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8Consumables":
                            F8Consumables = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8Classification":
                            F8Classification = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8Polarity":
                            F8Polarity = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            // The file value replaces the "DC+" initializer with whatever text the
                            // file holds, including an empty one.
                            break;

                        case "F8Weaving":
                            F8Weaving = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8PostTemperature":
                            F8PostTemperature = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8PostTemperatureDiff":
                            F8PostTemperatureDiff = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8HoldingTimeMin":
                            F8HoldingTimeMin = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        case "F8HoldingTimeMax":
                            F8HoldingTimeMax = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(sr.ReadLine());
                            break;

                        default:
                            // An unrecognized key is logged at Information severity with the
                            // resource text and the key, and reading continues. Its value line is
                            // not skipped, so the next pass reads that value as a key. A text
                            // value usually lands here again and is logged too, while a value that
                            // spells a known key would be taken as one.
                            MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Information, ResManager.GetString("OUTPUT_NoCaseFound") + ":", Type);
                            break;
                    }
                }
                // Reached only when the loop ends normally at end of file. On the failure path the
                // catch below closes the reader instead.
                sr.Close();

            }
            catch
            {
                // The bare catch takes every exception thrown while opening or reading: a missing
                // file or directory, access errors, and parse errors from Convert.ToInt32. Nothing
                // is reported or rethrown. The caller gets back an object whose fields read before
                // the failure hold loaded values and whose remaining fields hold initializer
                // values.
                if (sr != null)
                {
                    sr.Close();
                }
            }

        }

        /// <summary>
        /// Writes every field to indat.txt in CaseDirectory, in the layout the loading constructor
        /// reads: a quoted key line, then the value line, quoted for strings and bare for integers.
        /// Unlike loading, this method has no catch, so an I/O error reaches the caller. The using
        /// block still closes the writer in that case.
        /// </summary>
        public void SaveIndatFile(string CaseDirectory)
        {
            // Wraps both key names and text values. The loader depends on these quotes being
            // removed again from both before it matches keys or stores text.
            char quote = '"';
            // Called before the file is opened, so whatever it does to CaseDirectory is in place
            // when the writer is created.
            InterfaceHelper.CreateDir(CaseDirectory);

            string InfoFile = CaseDirectory + "\\indat.txt";

            // Runs before the writer opens the same path. The StreamWriter(string) constructor
            // also replaces the contents of an existing file, so the new file holds only what this
            // method writes.
            InterfaceHelper.DeleteFile(InfoFile);
            // Uses the StreamWriter default encoding, UTF-8 without a byte-order mark. The
            // loader's StreamReader reads UTF-8 by default, so non-ASCII text in the F8 fields
            // comes back as written.
            using (System.IO.StreamWriter TextWriter = new System.IO.StreamWriter(InfoFile))
            {
                // Pair order here follows the constructor's switch only for readability. The
                // loader matches by key, so reordering pairs does not change what is loaded, as
                // long as each key keeps its value lines directly after it.
                TextWriter.WriteLine(quote.ToString() + "IndatVersion" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + IndatVersion + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "WPSindat" + quote.ToString());
                // Integers go through WriteLine(int), which writes the number without quotes in
                // the current culture. This matches the Convert.ToInt32 call that reads it back;
                // quoting the number would make that parse fail.
                TextWriter.WriteLine(WPSindat);

                TextWriter.WriteLine(quote.ToString() + "F3PowerSourceIndex" + quote.ToString());
                TextWriter.WriteLine(F3PowerSourceIndex);

                TextWriter.WriteLine(quote.ToString() + "F3WeldingGunIndex" + quote.ToString());
                TextWriter.WriteLine(F3WeldingGunIndex);

                TextWriter.WriteLine(quote.ToString() + "F3WeldCableIndex" + quote.ToString());
                TextWriter.WriteLine(F3WeldCableIndex);

                TextWriter.WriteLine(quote.ToString() + "F3WeldCableLength" + quote.ToString());
                // Text values are written between quotes exactly as held, so "10.0" becomes a line
                // holding 10.0 inside quotes and reloads as 10.0. The text is not escaped. A value
                // must not contain a line break, which would split it over two lines and shift
                // every later key-value pair.
                TextWriter.WriteLine(quote.ToString() + F3WeldCableLength + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F3WeldReturnIndex" + quote.ToString());
                TextWriter.WriteLine(F3WeldReturnIndex);

                TextWriter.WriteLine(quote.ToString() + "F3WeldReturnLength" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F3WeldReturnLength + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F3WireFeedSystemIndex" + quote.ToString());
                TextWriter.WriteLine(F3WireFeedSystemIndex);

                TextWriter.WriteLine(quote.ToString() + "F3CableR" + quote.ToString());
                // An empty value still produces a value line of just the two quote characters. The
                // key therefore keeps its partner line and the pairing stays intact.
                TextWriter.WriteLine(quote.ToString() + F3CableR + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F3CableL" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F3CableL + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F4MaterialIndex" + quote.ToString());
                TextWriter.WriteLine(F4MaterialIndex);

                TextWriter.WriteLine(quote.ToString() + "F4PlateThicknessPlate1" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F4PlateThicknessPlate1 + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F4PlateThicknessPlate2" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F4PlateThicknessPlate2 + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F4JointConfigurationIndex" + quote.ToString());
                TextWriter.WriteLine(F4JointConfigurationIndex);

                TextWriter.WriteLine(quote.ToString() + "F4WeldPositionIndex" + quote.ToString());
                TextWriter.WriteLine(F4WeldPositionIndex);

                TextWriter.WriteLine(quote.ToString() + "F4WeldSizeThroat" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F4WeldSizeThroat + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F4WeldSizeLeg" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F4WeldSizeLeg + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F4WeldingClassIndex" + quote.ToString());
                TextWriter.WriteLine(F4WeldingClassIndex);

                TextWriter.WriteLine(quote.ToString() + "F5WireTypeNameIndex" + quote.ToString());
                TextWriter.WriteLine(F5WireTypeNameIndex);

                // This key is followed by two bare integer lines, F5WireDiameterIndex then
                // F5WireDiameterIndex2. The loader reads them in that order under the one key, so
                // they must stay adjacent and in this order.
                TextWriter.WriteLine(quote.ToString() + "F5WireDiameterIndex" + quote.ToString());
                TextWriter.WriteLine(F5WireDiameterIndex);
                TextWriter.WriteLine(F5WireDiameterIndex2);

                // Same two-value layout: F5WireStandardIndex, then F5WireStandardIndex2, both read
                // back under this single key.
                TextWriter.WriteLine(quote.ToString() + "F5WireStandardIndex" + quote.ToString());
                TextWriter.WriteLine(F5WireStandardIndex);
                TextWriter.WriteLine(F5WireStandardIndex2);
               
                TextWriter.WriteLine(quote.ToString() + "F5ShieldingGasIndex" + quote.ToString());
                TextWriter.WriteLine(F5ShieldingGasIndex);

                // F5ShieldingGasPercent is text and written quoted, while its neighbours
                // F5ShieldingGasIndex and F5ShieldingGasInputType are integers and written bare.
                // Each key's case in the constructor uses the parse that matches how it is written
                // here.
                TextWriter.WriteLine(quote.ToString() + "F5ShieldingGasPercent" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F5ShieldingGasPercent + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F5ShieldingGasInputType" + quote.ToString());
                TextWriter.WriteLine(F5ShieldingGasInputType);

                TextWriter.WriteLine(quote.ToString() + "F5ProcessModeIndex" + quote.ToString());
                TextWriter.WriteLine(F5ProcessModeIndex);

                TextWriter.WriteLine(quote.ToString() + "F6WeldSpeed" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F6WeldSpeed + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F6WireFeedSpeed" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F6WireFeedSpeed + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F6EE" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F6EE + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F6V" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F6V + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F6DP" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F6DP + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F6TA" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F6TA + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F6PD" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F6PD + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F6Loc" + quote.ToString());
                // F6Loc is written as-is between quotes. With its default, the line holds 0,0
                // inside quotes, and the comma survives the reload unchanged.
                TextWriter.WriteLine(quote.ToString() + F6Loc + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F6Gap" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F6Gap + quote.ToString());

                // The F7 block is text only. Each value is written back exactly as last loaded or
                // assigned, so "0.0060" keeps its trailing zero.
                TextWriter.WriteLine(quote.ToString() + "F7OperationCost" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F7OperationCost + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F7ConsumablePrice" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F7ConsumablePrice + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F7GasPrice" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F7GasPrice + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F7ElectricityCost" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F7ElectricityCost + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F7MaintenanceCostRobotic" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F7MaintenanceCostRobotic + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F7MaintenanceCostManual" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F7MaintenanceCostManual + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F7InvestmentCostRobotic" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F7InvestmentCostRobotic + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F7InvestmentCostManual" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F7InvestmentCostManual + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F7GasFlow" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F7GasFlow + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F7ArcEfficiencyRobotic" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F7ArcEfficiencyRobotic + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F7ArcEfficiencyManual" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F7ArcEfficiencyManual + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F7InvestmentRobotic" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F7InvestmentRobotic + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F7PaybackTimeRobotic" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F7PaybackTimeRobotic + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F7InterestRobotic" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F7InterestRobotic + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F7InvestmentManual" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F7InvestmentManual + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F7PaybackTimeManual" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F7PaybackTimeManual + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F7InterestManual" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F7InterestManual + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F7ProductionTimeManual" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F7ProductionTimeManual + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F7ProductionTimeRobotic" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F7ProductionTimeRobotic + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F7WeldSpeedManual" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F7WeldSpeedManual + quote.ToString());

                // In a new case the F8 fields are empty, so a fresh save writes each of them as a
                // line of two quote characters.
                TextWriter.WriteLine(quote.ToString() + "F8WPSNo" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8WPSNo + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F8Date" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8Date + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F8AdditionalSpecification" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8AdditionalSpecification + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F8MadeBy" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8MadeBy + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F8Customer" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8Customer + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F8Project" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8Project + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F8Preheat" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8Preheat + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F8MaxInterpassTemperature" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8MaxInterpassTemperature + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F8WeldingPlace" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8WeldingPlace + quote.ToString());
                           
                TextWriter.WriteLine(quote.ToString() + "F8Backing" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8Backing + quote.ToString());
                                  
                TextWriter.WriteLine(quote.ToString() + "F8Fixture" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8Fixture + quote.ToString());
                            
                TextWriter.WriteLine(quote.ToString() + "F8GougingElectrod" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8GougingElectrod + quote.ToString());
                          
                TextWriter.WriteLine(quote.ToString() + "F8ElectrodDiam" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8ElectrodDiam + quote.ToString());
                               
                TextWriter.WriteLine(quote.ToString() + "F8Gouging" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8Gouging + quote.ToString());
                            
                TextWriter.WriteLine(quote.ToString() + "F8GougingPreheat" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8GougingPreheat + quote.ToString());
                        
                TextWriter.WriteLine(quote.ToString() + "F8AirPressure" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8AirPressure + quote.ToString());
                             
                TextWriter.WriteLine(quote.ToString() + "F8Grinding" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8Grinding + quote.ToString());
                           
                TextWriter.WriteLine(quote.ToString() + "F8Tacking" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8Tacking + quote.ToString());
               
                TextWriter.WriteLine(quote.ToString() + "F8TackingPreheat" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8TackingPreheat + quote.ToString());
                 
                TextWriter.WriteLine(quote.ToString() + "F8LengthOfTacking" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8LengthOfTacking + quote.ToString());
                  
                TextWriter.WriteLine(quote.ToString() + "F8NoOfRunsInTacking" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8NoOfRunsInTacking + quote.ToString());
                 
                TextWriter.WriteLine(quote.ToString() + "F8TackingPerMeter" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8TackingPerMeter + quote.ToString());
    
                TextWriter.WriteLine(quote.ToString() + "F8TackingPosition" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8TackingPosition + quote.ToString());

                TextWriter.WriteLine(quote.ToString() + "F8DryingOfConsumables" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8DryingOfConsumables + quote.ToString());
                             
                TextWriter.WriteLine(quote.ToString() + "F8JointPrepar" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8JointPrepar + quote.ToString());
                  
                TextWriter.WriteLine(quote.ToString() + "F8Cleaning" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8Cleaning + quote.ToString());
                   
                TextWriter.WriteLine(quote.ToString() + "F8Consumables" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8Consumables + quote.ToString());
                       
                TextWriter.WriteLine(quote.ToString() + "F8Classification" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8Classification + quote.ToString());
                         
                TextWriter.WriteLine(quote.ToString() + "F8Polarity" + quote.ToString());
                // Unlike the other F8 fields, F8Polarity starts non-empty, so a newly created case
                // saves "DC+" here unless a caller changes it.
                TextWriter.WriteLine(quote.ToString() + F8Polarity + quote.ToString());
                       
                TextWriter.WriteLine(quote.ToString() + "F8Weaving" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8Weaving + quote.ToString());
        
                TextWriter.WriteLine(quote.ToString() + "F8PostTemperature" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8PostTemperature + quote.ToString());
                 
                TextWriter.WriteLine(quote.ToString() + "F8PostTemperatureDiff" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8PostTemperatureDiff + quote.ToString());
                
                TextWriter.WriteLine(quote.ToString() + "F8HoldingTimeMin" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8HoldingTimeMin + quote.ToString());
                 
                // This is the last pair written. The writer is flushed and closed when the using
                // block ends, so the file is complete only after this method returns. A new field
                // needs both a key written here and a matching case in the constructor. Without
                // the case, its key is logged as unrecognized on load and the field keeps its
                // initializer value.
                TextWriter.WriteLine(quote.ToString() + "F8HoldingTimeMax" + quote.ToString());
                TextWriter.WriteLine(quote.ToString() + F8HoldingTimeMax + quote.ToString());

            }
        }
    }
}
