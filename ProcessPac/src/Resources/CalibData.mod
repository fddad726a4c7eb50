%%%
  VERSION: 1
  LANGUAGE: ENGLISH
%%%
MODULE CalibData
  ! Work object calibration: target, error and circle data shared with the calibration view
  PERS robtarget GoTo_pos:=[[0,0,0],[1,0,0,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]];
  PERS robtarget Calib_pos:=[[0,0,0],[1,0,0,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]];
  PERS robtarget Calib_cpos:=[[0,0,0],[1,0,0,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]];
  PERS num Calib_ptErr:=0;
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
    VAR pos a;
    VAR pos b;
    VAR pos n;
    VAR num nn;
    a:=Calib_circle_1-Calib_circle_3;
    b:=Calib_circle_2-Calib_circle_3;
    n:=a*b;
    nn:=DotProd(n,n);
    IF nn=0 RETURN;
    Calib_circle_center:=Calib_circle_3+((DotProd(a,a)*b-DotProd(b,b)*a)*n)*(1/(2*nn));
  ENDPROC

  PROC CalibWOBJ(PERS wobjdata OldWobj,PERS wobjdata NewWobj,INOUT string Result{*},
    \PERS robtarget Cad1 \PERS robtarget Cad2 \PERS robtarget Cad3 \PERS robtarget Cad4 \PERS robtarget Cad5
    \PERS robtarget Cad6 \PERS robtarget Cad7 \PERS robtarget Cad8 \PERS robtarget Cad9 \PERS robtarget Cad10,
    \PERS robtarget Meas1 \PERS robtarget Meas2 \PERS robtarget Meas3 \PERS robtarget Meas4 \PERS robtarget Meas5
    \PERS robtarget Meas6 \PERS robtarget Meas7 \PERS robtarget Meas8 \PERS robtarget Meas9 \PERS robtarget Meas10)
    VAR robtarget cad{10};
    VAR robtarget meas{10};
    VAR num cnt:=0;
    VAR num maxErr;
    VAR num meanErr;
    IF Present(Cad1) AND Present(Meas1) THEN Incr cnt; cad{cnt}:=Cad1; meas{cnt}:=Meas1; ENDIF
    IF Present(Cad2) AND Present(Meas2) THEN Incr cnt; cad{cnt}:=Cad2; meas{cnt}:=Meas2; ENDIF
    IF Present(Cad3) AND Present(Meas3) THEN Incr cnt; cad{cnt}:=Cad3; meas{cnt}:=Meas3; ENDIF
    IF Present(Cad4) AND Present(Meas4) THEN Incr cnt; cad{cnt}:=Cad4; meas{cnt}:=Meas4; ENDIF
    IF Present(Cad5) AND Present(Meas5) THEN Incr cnt; cad{cnt}:=Cad5; meas{cnt}:=Meas5; ENDIF
    IF Present(Cad6) AND Present(Meas6) THEN Incr cnt; cad{cnt}:=Cad6; meas{cnt}:=Meas6; ENDIF
    IF Present(Cad7) AND Present(Meas7) THEN Incr cnt; cad{cnt}:=Cad7; meas{cnt}:=Meas7; ENDIF
    IF Present(Cad8) AND Present(Meas8) THEN Incr cnt; cad{cnt}:=Cad8; meas{cnt}:=Meas8; ENDIF
    IF Present(Cad9) AND Present(Meas9) THEN Incr cnt; cad{cnt}:=Cad9; meas{cnt}:=Meas9; ENDIF
    IF Present(Cad10) AND Present(Meas10) THEN Incr cnt; cad{cnt}:=Cad10; meas{cnt}:=Meas10; ENDIF
    IF cnt<3 RETURN;
    NewWobj:=OldWobj;
    NewWobj.oframe:=PoseMult(OldWobj.oframe,DefAccFrame(cad,meas,cnt,maxErr,meanErr));
    Result{1}:=NumToStr(maxErr,3);
    Result{2}:=NumToStr(meanErr,3);
    Result{3}:=CDate();
  ENDPROC
ENDMODULE
