%%%
  VERSION:1
  LANGUAGE:ENGLISH
%%%

MODULE Steel2mm

LOCAL PROC CopyTableParams(
        INOUT string tableName)

	tableName := "Steel2mm";
	numCuttingGroups := 2;
	numPiercingGroups := 1;

	!for CuttingParamTableHead
	CuttingParamTableHead.CutPower := 2000;
	CuttingParamTableHead.FocalLength := 5;
	CuttingParamTableHead.FocalPoint := -0.5;
	CuttingParamTableHead.LaserType := "FL1020";
	CuttingParamTableHead.Material := "AISI316";
	CuttingParamTableHead.Nozzle := 2;
	CuttingParamTableHead.Thickness := 2;

	!for CuttingParamGroups{1}
	CuttingParamGroups{1}.Acceleration := 2;
	CuttingParamGroups{1}.CriticalSpeed := 67;
	CuttingParamGroups{1}.CutSpeed := 83;
	CuttingParamGroups{1}.Delay := 0.2;
	CuttingParamGroups{1}.Duty_max := 100;
	CuttingParamGroups{1}.Duty_min := 95;
	CuttingParamGroups{1}.GasFlow := 12;
	CuttingParamGroups{1}.GasType := 1;
	CuttingParamGroups{1}.StandOff := 0.7;
	CuttingParamGroups{1}.IsPulse := FALSE;
	CuttingParamGroups{1}.MinCutPower := 95;
	CuttingParamGroups{1}.PowerLevel := 100;
	CuttingParamGroups{1}.CutProgram := 10;
	CuttingParamGroups{1}.HC_CharCurve := 0;
	CuttingParamGroups{1}.HC_LockOn := FALSE;
	CuttingParamGroups{1}.Kerf := 0;

	!for CuttingParamGroups{2}
	CuttingParamGroups{2}.Acceleration := 2;
	CuttingParamGroups{2}.CriticalSpeed := 67;
	CuttingParamGroups{2}.CutSpeed := 73;
	CuttingParamGroups{2}.Delay := 0.2;
	CuttingParamGroups{2}.Duty_max := 100;
	CuttingParamGroups{2}.Duty_min := 95;
	CuttingParamGroups{2}.GasFlow := 12;
	CuttingParamGroups{2}.GasType := 1;
	CuttingParamGroups{2}.StandOff := 0.7;
	CuttingParamGroups{2}.IsPulse := FALSE;
	CuttingParamGroups{2}.MinCutPower := 95;
	CuttingParamGroups{2}.PowerLevel := 100;
	CuttingParamGroups{2}.CutProgram := 10;
	CuttingParamGroups{2}.HC_CharCurve := 0;
	CuttingParamGroups{2}.HC_LockOn := FALSE;
	CuttingParamGroups{2}.Kerf := 0;

	!for PiercingParamGroups{1}
	PiercingParamGroups{1}.PurgeTime := 0.2;
	PiercingParamGroups{1}.GasFlow := 2;
	PiercingParamGroups{1}.GasType := 1;
	PiercingParamGroups{1}.HC_LockOn := FALSE;
	PiercingParamGroups{1}.StandOff := 5;
	PiercingParamGroups{1}.PierceTime := 0.2;
	PiercingParamGroups{1}.PowerLevel := 100;
	PiercingParamGroups{1}.CutProgram := 20;
	PiercingParamGroups{1}.IsPulse := FALSE;
	PiercingParamGroups{1}.Duty_max := 100;
	PiercingParamGroups{1}.Duty_min := 95;
  ENDPROC

ENDMODULE
