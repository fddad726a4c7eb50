MODULE CutProgram
  ! Shapes cut by the sample program; the SelbeVia view parses this module (EDITTING_MODULE).
  CONST robtarget pCircle1 := [[500,100,300],[0,0,1,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]];
  CONST robtarget pRect1 := [[500,200,300],[0,0,1,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]];
  CONST robtarget pHex1 := [[500,300,300],[0,0,1,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]];
  PERS pos pRefX1 := [510,100,300];
  PERS pos pRefZ2 := [500,200,310];
  PERS num nHexId := 3;
  PERS lscutdata cdSteel2 := [2000,83,0.7,1];

  PROC main()
    LsCutCircleL 1, pCircle1\RefVectX:=pRefX1, v100, 20\ExFocusState:=GlobalFricData_1, tool0\WObj:=wobj0;
    LsCutRectL 2, pRect1\RefVectZ:=pRefZ2, v100, 40, 20, 5\CutParam:=cdSteel2\ExFocusState:=GlobalFricData_2\ExILCState, tool0\WObj:=wobj0;
    LsCutHexL nHexId, pHex1, v100, 30, 10, tool0\WObj:=wobj0;
  ENDPROC
ENDMODULE
