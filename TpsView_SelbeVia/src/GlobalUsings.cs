// The support classes (GRM, FPDebug, ParserHelper, CuttingParamTable ...) come from TpsView_Calibration.dll.
global using TpsView_Calibration;
