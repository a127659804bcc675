/*
 * Event arguments carrying a tree node and a boolean flag, both fixed at construction.
 */
using System;using fD0;using lLQ0;namespace zgsV{public class Fgsc:EventArgs{private readonly
rDe node;private readonly bool flag;public Fgsc(rDe node,bool flag){dLvA.DLvO.MTTr();this.node=node;
this.flag=flag;}public rDe VgsI(){return node;}public bool Wgs1(){return flag;}}}
