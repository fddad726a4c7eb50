MODULE MainModule
  CONST robtarget pHome := [[600,0,800],[0,0,1,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]];

  PROC main()
    MoveJ pHome, v1000, z50, tool0\WObj:=wobj0;
  ENDPROC
ENDMODULE
