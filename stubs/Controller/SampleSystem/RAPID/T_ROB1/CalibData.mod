MODULE CalibData
  ! Sample calibration data for the calibration view: two calibrations of two point sets.
  ! Row 1 of CalibrationList holds the point set of each calibration, row 2 its name.
  CONST string CalibrationList{2,2}:=[["Part1","Part2"],["Calib1","Calib2"]];
  CONST string Part1__Pts{3}:=["Part1_pA","Part1_pB","Part1_pC_CC"];
  CONST string Part1__CADPts{3}:=["Part1_cA","Part1_cB","Part1_cC_CC"];
  CONST string Part2__Pts{3}:=["Part2_pA","Part2_pB","Part2_pC"];
  CONST string Part2__CADPts{3}:=["Part2_cA","Part2_cB","Part2_cC"];
  CONST string Calib1__Input{4}:=["CAD_wobjPart1","Temp_wobjPart1","wobjPart1","Calib1.png"];
  PERS string Calib1__Result{3}:=["0.412","0.275","2026-12-01 10:15:00"];
  CONST string Calib2__Input{4}:=["CAD_wobjPart2","Temp_wobjPart2","wobjPart2","Calib2.png"];
  PERS string Calib2__Result{3}:=["0.530","0.301","2026-12-02 14:40:00"];
  PERS robtarget Part1_pA:=[[500,-100,300],[0,0,1,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]];
  PERS robtarget Part1_pB:=[[500,100,300],[0,0,1,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]];
  PERS robtarget Part1_pC_CC:=[[650,0,300],[0,0,1,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]];
  PERS robtarget Part1_cA:=[[500,-100,300],[0,0,1,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]];
  PERS robtarget Part1_cB:=[[500,100,300],[0,0,1,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]];
  PERS robtarget Part1_cC_CC:=[[650,0,300],[0,0,1,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]];
  PERS robtarget Part2_pA:=[[400,-200,250],[0,0,1,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]];
  PERS robtarget Part2_pB:=[[400,200,250],[0,0,1,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]];
  PERS robtarget Part2_pC:=[[700,0,250],[0,0,1,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]];
  PERS robtarget Part2_cA:=[[400,-200,250],[0,0,1,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]];
  PERS robtarget Part2_cB:=[[400,200,250],[0,0,1,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]];
  PERS robtarget Part2_cC:=[[700,0,250],[0,0,1,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]];
  PERS wobjdata CAD_wobjPart1:=[FALSE,TRUE,"",[[800,0,200],[1,0,0,0]],[[0,0,0],[1,0,0,0]]];
  PERS wobjdata Temp_wobjPart1:=[FALSE,TRUE,"",[[800,0,200],[1,0,0,0]],[[0,0,0],[1,0,0,0]]];
  PERS wobjdata wobjPart1:=[FALSE,TRUE,"",[[800.4,0.2,199.8],[0.99999,0,0,0.00436]],[[0,0,0],[1,0,0,0]]];
  PERS wobjdata CAD_wobjPart2:=[FALSE,TRUE,"",[[700,-50,150],[1,0,0,0]],[[0,0,0],[1,0,0,0]]];
  PERS wobjdata Temp_wobjPart2:=[FALSE,TRUE,"",[[700,-50,150],[1,0,0,0]],[[0,0,0],[1,0,0,0]]];
  PERS wobjdata wobjPart2:=[FALSE,TRUE,"",[[700.5,-49.7,150.1],[0.99998,0,0,0.00611]],[[0,0,0],[1,0,0,0]]];
  PERS robtarget GoTo_pos:=[[0,0,0],[1,0,0,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]];
  PERS robtarget Calib_pos:=[[0,0,0],[1,0,0,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]];
  PERS robtarget Calib_cpos:=[[0,0,0],[1,0,0,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]];
  PERS num Calib_ptErr:=0.125;
  PERS pos Calib_circle_1:=[0,0,0];
  PERS pos Calib_circle_2:=[0,0,0];
  PERS pos Calib_circle_3:=[0,0,0];
  PERS pos Calib_circle_center:=[0,0,0];

  PROC GoTo_pos()
    MoveJ GoTo_pos,v100,fine,tool0\WObj:=wobj0;
  ENDPROC

  PROC CalcPtErr()
    Calib_ptErr:=Distance(Calib_pos.trans,Calib_cpos.trans);
  ENDPROC

  PROC CircleCenterFr3Pts()
    ! Centre of the circle through Calib_circle_1..3, written to Calib_circle_center.
  ENDPROC

  PROC Calib1()
    ! Calculates wobjPart1 from the measured and CAD points of Part1.
  ENDPROC

  PROC Calib2()
    ! Calculates wobjPart2 from the measured and CAD points of Part2.
  ENDPROC
ENDMODULE
