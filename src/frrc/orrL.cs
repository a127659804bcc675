/*
 * Typed style container over jrri<orr6> for border, line pattern, corner radius, fill, four
 * paddings, wrap, direction, spacing, item colours, paging and a local-default flag. Each entry
 * has a raw accessor that casts the base indexer entry for its PName key to GreV<T>. It also has a
 * getter and setter, or a property, that reads .Value from that accessor and writes through znll
 * under the same key. All values live in the base collection, and the class declares no fields of
 * its own.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;

using Trex;
using errR;
using Trru;
using GrVi;

namespace frrc
{
  public class orrL:jrri<orr6>
  {
     
    public orrL(params orr6[] styles)
      : base(styles) { }
    public orrL(IEnumerable<orr6> a)
      : base(a) { }

     /// <summary>
     /// Builds the new instance from an empty array, so it starts with no styles and takes nothing
     /// from this instance.
     /// </summary>
     public override jrri<orr6> Create() {
       return new orrL(Array.Empty<orr6>());
     }
   
  /// <summary>
  /// Raw accessors return the wrapper rather than the value, so callers can pass it to the wrrC
  /// extensions such as Nn5k, which return a fallback unless the entry is overridden and
  /// determinate.
  /// </summary>
  public GreV<drVX> MnFF()=>(GreV<drVX>)this[PName.BORDER_FILL];
          public GreV<double> BnF5()=>(GreV<double>)this[PName.BORDER_WIDTH];
          public GreV<LineStyle> nnFJ()=>(GreV<LineStyle>)this[PName.LINE_PATTERN];
          public GreV<double> wnFd()=>(GreV<double>)this[PName.CORNER_RADIUS];
          public GreV<drVX> NnFA()=>(GreV<drVX>)this[PName.FILL];
          public GreV<double> HnFs()=>(GreV<double>)this[PName.PADDING_LEFT];
          public GreV<double> MnF9()=>(GreV<double>)this[PName.PADDING_TOP];
          public GreV<double> gnFU()=>(GreV<double>)this[PName.PADDING_RIGHT];
          public GreV<double> QnFL()=>(GreV<double>)this[PName.PADDING_BOTTOM];
          public GreV<int> onFo()=>(GreV<int>)this[PName.WRAP];
          public GreV<bool> wnFf()=>(GreV<bool>)this[PName.VERTICAL];
          public GreV<double> WnFZ()=>(GreV<double>)this[PName.HORIZONTAL_SPACING];
          public GreV<double> ynFW()=>(GreV<double>)this[PName.VERTICAL_SPACING];
          public GreV<drVX> EnFM()=>(GreV<drVX>)this[PName.ITEM_BACK_COLOR];
          public GreV<bool> PnFH()=>(GreV<bool>)this[PName.ITEM_HAS_ALT_COLOR];
          public GreV<drVX> mnFD()=>(GreV<drVX>)this[PName.ITEM_ALT_COLOR];
          public GreV<int> DnFv()=>(GreV<int>)this[PName.ITEMS_PER_PAGE];
          public GreV<int> KnFB()=>(GreV<int>)this[PName.START_PAGE];
          public GreV<bool> BnFN()=>(GreV<bool>)this[PName.LOAD_LOCAL_DEFAULT];

    /// <summary>
    /// This method pair works like a property, and both halves use the PName.BORDER_FILL key.
    /// </summary>
    public drVX FnFC()=>MnFF().Value; 
          
          public void QnF8(drVX a){   
             znll(PName.BORDER_FILL,a);    
          }  

    public double BorderWidth{get=>BnF5().Value;set{znll(PName.BORDER_WIDTH,value);}}

    public LineStyle WnSj()=>nnFJ().Value; 
          
          public void QnS7(LineStyle a){   
             znll(PName.LINE_PATTERN,a);    
          }  

    public double CornerRadius{get=>wnFd().Value;set{znll(PName.CORNER_RADIUS,value);}}

    public drVX wnSg()=>NnFA().Value; 
          
          public void WnSq(drVX a){   
             znll(PName.FILL,a);    
          }  

    public double PaddingLeft{get=>HnFs().Value;set{znll(PName.PADDING_LEFT,value);}}

    public double PaddingTop{get=>MnF9().Value;set{znll(PName.PADDING_TOP,value);}}

    public double PaddingRight{get=>gnFU().Value;set{znll(PName.PADDING_RIGHT,value);}}

    public double PaddingBottom{get=>QnFL().Value;set{znll(PName.PADDING_BOTTOM,value);}}

    /// <summary>
    /// Wrap is stored as an int exactly as given; nothing here checks its range.
    /// </summary>
    public int Wrap{get=>onFo().Value;set{znll(PName.WRAP,value);}}

    public bool Vertical{get=>wnFf().Value;set{znll(PName.VERTICAL,value);}}

    public double ynSS()=>WnFZ().Value; 
          
          public void anS5(double a){   
             znll(PName.HORIZONTAL_SPACING,a);    
          }  

    public double vnSJ()=>ynFW().Value; 
          
          public void unS4(double a){   
             znll(PName.VERTICAL_SPACING,a);    
          }  

    public drVX vnSk()=>EnFM().Value; 
          
          public void XnSA(drVX a){   
             znll(PName.ITEM_BACK_COLOR,a);    
          }  

    /// <summary>
    /// The has-alternate flag and the alternate colour (HnSm) are separate entries, and this class
    /// never combines them.
    /// </summary>
    public bool CnSs()=>PnFH().Value; 
          
          public void gnSx(bool a){   
             znll(PName.ITEM_HAS_ALT_COLOR,a);    
          }  

    public drVX HnSm()=>mnFD().Value; 
          
          public void hnSU(drVX a){   
             znll(PName.ITEM_ALT_COLOR,a);    
          }  

    /// <summary>
    /// Items per page is stored unchecked, so zero or negative values pass through to whatever
    /// reads this entry.
    /// </summary>
    public int wnSL()=>DnFv().Value; 
          
          public void YnSh(int a){   
             znll(PName.ITEMS_PER_PAGE,a);    
          }  

    public int StartPage{get=>KnFB().Value;set{znll(PName.START_PAGE,value);}}

    /// <summary>
    /// Reads the local-default flag, and UnSZ writes it under the same key.
    /// </summary>
    public bool cnST()=>BnFN().Value; 
          
          public void UnSZ(bool a){   
             znll(PName.LOAD_LOCAL_DEFAULT,a);    
          }  
   }
}
