/*
 * Writes expression literals, their dependency trees and table data to a ufv.Qfh writer as named
 * values and nested scopes. Most public handlers take the same three untyped arguments: the value
 * to write, the writer and an NtI.rt9 context, and cast them inside to the types they need. Some
 * handlers pass a closure object's method to h2is as the writer callback. Others write directly
 * between obtaining a scope and disposing it, always in a finally block, so the scope is released
 * even when a write throws. Handlers call each other: literal handlers call H2bg and A2im, F2bI
 * recurses into sub-dependences, and table cells reuse P2bq.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;

namespace yRh {
public static partial class DRk {
    /// <summary>
    /// Stores the writer and the cast literal on a closure object, so the delegate built from its
    /// hyf method can reach them; c is unused. If a is not a BooleanLiteral, the cast throws
    /// InvalidCastException before anything is written.
    /// </summary>
    public static void A2Bz(this object a, object b, object c) {
        DRk.aiu closure = new DRk.aiu();
        closure.writer = (ufv.Qfh)b;
        closure.expr = (BooleanLiteral)a;
        closure.writer.h2is(new gHU.FHJ(closure.hyf));
    }
    
    /// <summary>
    /// Unlike the other closure-based handlers, only the writer is stored here; a is neither cast
    /// nor read, so any object is accepted.
    /// </summary>
    public static void r2br(this object a, object b, object c) {
        DRk.aiv closure = new DRk.aiv();
        closure.writer = (ufv.Qfh)b;
        closure.writer.h2is(new gHU.FHJ(closure.hyg));
    }
    
    public static void X2bj(this object a, object b, object c) {
        DRk.aiw closure = new DRk.aiw();
        closure.writer = (ufv.Qfh)b;
        closure.expr = (DiagramObjectPathLiteral)a;
        closure.writer.h2is(new gHU.FHJ(closure.hyh));
    }
    
    public static void K2b7(this object a, object b, object c) {
        DRk.aix closure = new DRk.aix();
        closure.expr = (DynamicPanelDiagramLiteral)a;
        closure.writer = (ufv.Qfh)b;
        closure.writer.h2is(new gHU.FHJ(closure.hyi));
    }
    
    /// <summary>
    /// The NtI.rt9 context is also kept on the closure, so the delegate from hyk has it alongside
    /// the writer and the call expression.
    /// </summary>
    public static void v2bG(this object a, object b, object c) {
        DRk.aiy closure = new DRk.aiy();
        closure.writer = (ufv.Qfh)b;
        closure.expr = (FCall)a;
        closure.hrc = (NtI.rt9)c;
        closure.writer.h2is(new gHU.FHJ(closure.hyk));
    }
    
    public static void M2bO(this object a, object b, object c) {
        DRk.aja closure = new DRk.aja();
        closure.writer = (ufv.Qfh)b;
        closure.expr = (GlobalVariableLiteral)a;
        closure.writer.h2is(new gHU.FHJ(closure.hym));
    }
    
    /// <summary>
    /// Writes a literal whose value is a P5x.t5b in three parts: two fixed fields, then the scope
    /// if the expression has one, then the dependences found in the literal's text. Both the
    /// dependences and the text string are computed before the writer scope is opened, so a failure
    /// in either leaves nothing written.
    /// </summary>
    public static void i2b2(this object a, object b, object c) {
        DRk.ajb closure = new DRk.ajb();
        closure.writer = (ufv.Qfh)b;
        closure.hrc = (NtI.rt9)c;
        P5x.t5b value = (P5x.t5b)((LiteralExpr)a).LiteralValue;
        IEnumerable<erpN.orpe> expressionDependences = vr47.tr45.TIhx(value.Text, ((Expr)a).Scope);
        // The written text comes from ftc.utL.lgHk applied to the value and the context; P2bq
        // instead writes LiteralTextValue unchanged.
        string deps = ftc.utL.lgHk(value, closure.hrc, null, false, true);
        ufv.Qfh.fi0 scope = closure.writer.h2ix();
        
        try {
            closure.writer.f2iK(fraD.xraI.qESJ(288910), fraD.xraI.qESJ(288930), false, false);
            closure.writer.f2iK(fraD.xraI.qESJ(89364), deps, false, false);
            
            // A null Scope skips both the field name and the H2bg call, so the scope field is
            // absent rather than empty.
            if (((Expr)a).Scope != null) {
                closure.writer.OF6y(fraD.xraI.qESJ(288956), false);
                H2bg(((Expr)a).Scope, closure.writer, closure.hrc);
            }
            
            closure.writer.OF6y(fraD.xraI.qESJ(288988), false);
            // Each dependence is handed to the closure's hyn delegate through A2im; that delegate
            // gets the writer and context from the closure.
            closure.writer.A2im<erpN.orpe>(expressionDependences, new sHu.JHH<erpN.orpe>(closure.hyn));
        }
        finally {
            scope.Dispose();
        }
    }
    
    /// <summary>
    /// Writes each entry of a Q98.Q9a scope as a field named by the entry's lowercased Name, with
    /// the value written by w2B0 from bg1T(). The enumerator is disposed in its own finally, inside
    /// the one that disposes the writer scope, so both are released if a write throws.
    /// </summary>
    public static void H2bg(this object a, object b, object c) {
        ufv.Qfh.fi0 scope = ((ufv.Qfh)b).h2ix();
        
        try {
            j9Z.C9B dep;
            IEnumerator<j9Z.C9B> enumerator = ((Q98.Q9a)a).GetEnumerator();
            
            try {
                while (enumerator.MoveNext()) {
                    // Names are lowercased, so two entries that differ only in case produce the
                    // same field name.
                    dep = enumerator.Current;
                    ((ufv.Qfh)b).OF6y(dep.Name.ToLower(), false);
                    w2B0(dep.bg1T(), b, c);
                }
            }
            finally {
                if (enumerator != null) {
                    enumerator.Dispose();
                }
            }
        }
        finally {
            scope.Dispose();
        }
    }
    
    /// <summary>
    /// Follows the same layout as i2b2, with three differences. The second fixed field uses a
    /// different constant. The literal text is both written as-is and searched for dependences.
    /// Dependences go to the hyo delegate.
    /// </summary>
    public static void P2bq(this object a, object b, object c) {
        DRk.ajc closure = new DRk.ajc();
        closure.writer = (ufv.Qfh)b;
        closure.hrc = (NtI.rt9)c;
        string deps = ((LiteralExpr)a).LiteralTextValue;
        IEnumerable<erpN.orpe> expressionDependences = vr47.tr45.TIhx(deps, ((Expr)a).Scope);
        ufv.Qfh.fi0 scope = closure.writer.h2ix();
        
        try {
            closure.writer.f2iK(fraD.xraI.qESJ(288910), fraD.xraI.qESJ(289000), false, false);
            closure.writer.f2iK(fraD.xraI.qESJ(89364), deps, false, false);
            
            if (((Expr)a).Scope != null) {
                closure.writer.OF6y(fraD.xraI.qESJ(288956), false);
                H2bg(((Expr)a).Scope, closure.writer, closure.hrc);
            }
            
            closure.writer.OF6y(fraD.xraI.qESJ(288988), false);
            closure.writer.A2im<erpN.orpe>(expressionDependences, new sHu.JHH<erpN.orpe>(closure.hyo));
        }
        finally {
            scope.Dispose();
        }
    }
    
    /// <summary>
    /// Writes a key-press literal as a virtual key code plus three modifier flags.
    /// </summary>
    public static void Q2bY(this object a, object b, object c) {
        ufv.Qfh writer = (ufv.Qfh)b;
        ufv.Qfh.fi0 scope = writer.h2ix();
        
        try {
            writer.f2iK(fraD.xraI.qESJ(288910), fraD.xraI.qESJ(289030), false, false);
            KeyPressLiteral expr = (KeyPressLiteral)a;
            int keyCode;
            
            // When j2Uc returns true for the keys, the code written is 0 and ToVirtualKey is not
            // called.
            if (Dix.KeyExtensions.j2Uc(expr.Keys)) {
                keyCode = 0;
            }
            else {
                keyCode = Dix.KeyExtensions.ToVirtualKey(expr.Keys);
            }
            
            writer.o2if(fraD.xraI.qESJ(289064), keyCode, false);
            // The control flag is true if either HasControl or HasMacControl is true, so both
            // modifiers are written the same way.
            writer.w2iP(fraD.xraI.qESJ(90100), Dix.KeyExtensions.HasControl(expr.Keys) || Dix.KeyExtensions.HasMacControl(expr.Keys), false);
            writer.w2iP(fraD.xraI.qESJ(90112), Dix.KeyExtensions.HasAlt(expr.Keys), false);
            writer.w2iP(fraD.xraI.qESJ(90122), Dix.KeyExtensions.HasShift(expr.Keys), false);
        }
        finally {
            scope.Dispose();
        }
    }
    
    /// <summary>
    /// The value must cast both to MryA.pryg and to AdaptiveViewLiteral, because both casts are
    /// applied to a.
    /// </summary>
    public static void Y2bn(this object a, object b, object c) {
        ufv.Qfh writer = (ufv.Qfh)b;
        ufv.Qfh.fi0 scope = writer.h2ix();
        
        try {
            writer.f2iK(fraD.xraI.qESJ(288910), fraD.xraI.qESJ(289082), false, false);
            
            // When FFVG() yields a P9J.f9o, ViewId is written directly through F2iw. Otherwise it
            // is first mapped through the context's rgWC and written with f2iK.
            if (((MryA.pryg)a).FFVG() is P9J.f9o) {
                writer.F2iw(fraD.xraI.qESJ(53298), ((AdaptiveViewLiteral)a).ViewId, false);
            }
            else {
                writer.f2iK(fraD.xraI.qESJ(53298), ((NtI.rt9)c).rgWC(((AdaptiveViewLiteral)a).ViewId), false, false);
            }
        }
        finally {
            scope.Dispose();
        }
    }
    
    /// <summary>
    /// Writes an option literal as the shared first field with its own constant, followed by its
    /// TextValue; neither a closure nor the context is used.
    /// </summary>
    public static void F2bc(this object a, object b, object c) {
        ufv.Qfh writer = (ufv.Qfh)b;
        ufv.Qfh.fi0 scope = writer.h2ix();
        
        try {
            writer.f2iK(fraD.xraI.qESJ(288910), fraD.xraI.qESJ(289124), false, false);
            writer.f2iK(fraD.xraI.qESJ(89364), ((OptionLiteral)a).TextValue, false, false);
        }
        finally {
            scope.Dispose();
        }
    }
    
    /// <summary>
    /// Writes one dependence node and, for composite kinds, its children, recursing with the same
    /// writer and context. The kind is chosen by the first matching type test, and each branch
    /// writes a kind field and returns. A node that matches none of the tests falls out of the try;
    /// the scope is disposed and an Exception is thrown.
    /// </summary>
    public static void F2bI(this object a, object b, object c) {
        DRk.ajd closure = new DRk.ajd();
        closure.writer = (ufv.Qfh)b;
        closure.hrc = (NtI.rt9)c;
        ufv.Qfh.fi0 scope = closure.writer.h2ix();
        
        try {
            erpN.orpe dependency = (erpN.orpe)a;
            
            // Type and zIb5 are written only when they differ from the enum default, each
            // converted to text by I2Bb.
            if (dependency.Type != default) {
                closure.writer.f2iK(fraD.xraI.qESJ(289154), I2Bb((Enum)dependency.Type), false, false);
            }
            
            if (dependency.zIb5() != default) {
                closure.writer.f2iK(fraD.xraI.qESJ(289182), I2Bb((Enum)dependency.zIb5()), false, false);
            }
            
            // The context-key value is written by one of three writer methods. gIbZ is checked
            // first and cIbW second, so when both are true the s2iZ form wins.
            OrpV.yrpK contextKey = a as OrpV.yrpK;
            if (contextKey != null) {
                closure.writer.f2iK(fraD.xraI.qESJ(289208), fraD.xraI.qESJ(286658), false, false);
                
                if (contextKey.gIbZ()) {
                    closure.writer.s2iZ(fraD.xraI.qESJ(89364), contextKey.cIbL(), false);
                }
                else if (contextKey.cIbW()) {
                    closure.writer.w2iP(fraD.xraI.qESJ(89364), contextKey.wIbo(), false);
                }
                else {
                    closure.writer.f2iK(fraD.xraI.qESJ(89364), contextKey.UIbf(), false, false);
                }
                
                return;
            }
            
            xrpx.Nrpb named = a as xrpx.Nrpb;
            if (named != null) {
                closure.writer.f2iK(fraD.xraI.qESJ(289208), fraD.xraI.qESJ(222860), false, false);
                closure.writer.f2iK(fraD.xraI.qESJ(53306), named.Name.ToLower(), false, false);
                return;
            }
            
            UrpS.Prpn property = a as UrpS.Prpn;
            if (property != null) {
                closure.writer.f2iK(fraD.xraI.qESJ(289208), fraD.xraI.qESJ(289218), false, false);
                closure.writer.f2iK(fraD.xraI.qESJ(53306), property.wIbV().ToLower(), false, false);
                closure.writer.w2iP(fraD.xraI.qESJ(289230), property.PIba(), false);
                return;
            }
            
            // The wrapped dependence is written under its own field by a recursive call, so
            // recursion depth follows the depth of the dependence tree.
            OrpA.mrpg wrapped = a as OrpA.mrpg;
            if (wrapped != null) {
                closure.writer.f2iK(fraD.xraI.qESJ(289208), fraD.xraI.qESJ(289250), false, false);
                closure.writer.OF6y(fraD.xraI.qESJ(289264), false);
                F2bI(wrapped.oIbX(), closure.writer, closure.hrc);
                return;
            }
            
            Brph.rrpk reference = a as Brph.rrpk;
            if (reference != null) {
                closure.writer.f2iK(fraD.xraI.qESJ(289208), fraD.xraI.qESJ(289284), false, false);
                closure.writer.f2iK(fraD.xraI.qESJ(53306), reference.Name, false, false);
                closure.writer.f2iK(fraD.xraI.qESJ(289296), I2Bb((Enum)reference.YIbN()), false, false);
                return;
            }
            
            // A template writes, in order, its inner dependence (recursively), the name from
            // bIbz(), and its gINj() list, each item through the hyp delegate.
            jrpT.trpv template = a as jrpT.trpv;
            if (template != null) {
                closure.writer.f2iK(fraD.xraI.qESJ(289208), fraD.xraI.qESJ(289324), false, false);
                closure.writer.OF6y(fraD.xraI.qESJ(289338), false);
                F2bI(template.fIb8(), closure.writer, closure.hrc);
                closure.writer.f2iK(fraD.xraI.qESJ(289284), template.bIbz().Name, false, false);
                closure.writer.OF6y(fraD.xraI.qESJ(289356), false);
                closure.writer.A2im<erpN.orpe>(template.gINj(), new sHu.JHH<erpN.orpe>(closure.hyp));
                return;
            }
            
            crp4.WrpE member = a as crp4.WrpE;
            if (member != null) {
                closure.writer.f2iK(fraD.xraI.qESJ(289208), fraD.xraI.qESJ(289378), false, false);
                closure.writer.OF6y(fraD.xraI.qESJ(289338), false);
                F2bI(member.kINq(), closure.writer, closure.hrc);
                closure.writer.f2iK(fraD.xraI.qESJ(289398), member.qINn().Name, false, false);
                return;
            }
            
            // A binary node writes the operator from UINe() as text, then recurses into its two
            // operands under separate field names, nINu() before cINR().
            Krps.rrpP binary = a as Krps.rrpP;
            if (binary != null) {
                closure.writer.f2iK(fraD.xraI.qESJ(289208), fraD.xraI.qESJ(289410), false, false);
                closure.writer.f2iK(fraD.xraI.qESJ(287958), binary.UINe().ToString(), false, false);
                closure.writer.OF6y(fraD.xraI.qESJ(289424), false);
                F2bI(binary.nINu(), closure.writer, closure.hrc);
                closure.writer.OF6y(fraD.xraI.qESJ(289442), false);
                F2bI(binary.cINR(), closure.writer, closure.hrc);
                return;
            }
            
            urpp.WrpM unary = a as urpp.WrpM;
            if (unary != null) {
                closure.writer.f2iK(fraD.xraI.qESJ(289208), fraD.xraI.qESJ(289462), false, false);
                closure.writer.f2iK(fraD.xraI.qESJ(287958), unary.AIN5().ToString(), false, false);
                closure.writer.OF6y(fraD.xraI.qESJ(289474), false);
                F2bI(unary.WINJ(), closure.writer, closure.hrc);
                return;
            }
            
            // This kind writes only the kind field and carries no further data.
            if (a is WrpQ.crpm) {
                closure.writer.f2iK(fraD.xraI.qESJ(289208), fraD.xraI.qESJ(283474), false, false);
                return;
            }
        }
        finally {
            scope.Dispose();
        }
        
        // Reached only when no branch above returned, after the finally block has already disposed
        // the scope.
        throw new Exception(fraD.xraI.qESJ(289494));
    }
    
    /// <summary>
    /// Writes a table inside the scope from s2i9: one row per I2CZ() and, within each row, one
    /// field per column.
    /// </summary>
    public static void D2bE(this object a, object b, object c) {
        IEnumerable<string> columnNames = ((OR9.TRR)a).q28R();
        // Column names are lowercased once into a list indexed by column position. WriteTableRow
        // reads it by index, so it must hold at least K2C4() names or the lookup throws
        // ArgumentOutOfRangeException.
        List<string> columns = FHt.jHD.c2ed<string>(FHt.jHD.Select<string, string>(columnNames, name => name.ToLower()));
        ufv.Qfh.FiB scope = ((ufv.Qfh)b).s2i9();
        
        try {
            int row = 0;
            
            for (; row < ((OR9.TRR)a).I2CZ(); row = row + 1) {
                // WriteTableRow takes the writer first and the table second, the reverse of D2bE's
                // own argument order.
                WriteTableRow(b, a, c, row, columns);
            }
        }
        finally {
            scope.Dispose();
        }
    }
    
    /// <summary>
    /// Opens one scope per row and writes each cell of row d through WriteTableCell, passing the
    /// column name at the same index.
    /// </summary>
    private static void WriteTableRow(object a, object b, object c, int d, List<string> e) {
        ufv.Qfh.fi0 scope = ((ufv.Qfh)a).h2ix();
        
        try {
            int column = 0;
            
            for (; column < ((OR9.TRR)b).K2C4(); column = column + 1) {
                JRX.CellData cell = ((OR9.TRR)b).h2C0(d, column);
                WriteTableCell(a, c, e[column], cell);
            }
        }
        finally {
            scope.Dispose();
        }
    }
    
    /// <summary>
    /// Writes one cell as a field named by the lowercased column name, containing two common fields
    /// and then extra data chosen by the cell's DataType. Any other data type gets only the common
    /// fields.
    /// </summary>
    private static void WriteTableCell(object a, object b, object c, JRX.CellData d) {
        // A cell with empty text and an empty page id is skipped entirely, so not even its field
        // name is written. For example, an image cell with no text and no page id is omitted.
        if (string.IsNullOrEmpty(d.t20a()) && d.GetPageId() == Guid.Empty) {
            return;
        }
        
        ufv.Qfh writer = (ufv.Qfh)a;
        NtI.rt9 hrc = (NtI.rt9)b;
        writer.OF6y(((string)c).ToLower(), false);
        ufv.Qfh.fi0 scope = writer.h2ix();
        
        try {
            // Text can still be null here when a page id is set, so null is written as an empty
            // string.
            string text = d.t20a() ?? "";
            writer.f2iK(fraD.xraI.qESJ(214688), d.B20B(), false, false);
            writer.f2iK(fraD.xraI.qESJ(80518), text, false, false);
            
            switch (d.Type) {
                case DataType.Page: {
                    Guid pageId = d.GetPageId();
                    
                    // If fgwX() has no entry for the page id, the extra field is left out rather
                    // than failing; otherwise the mapped value is joined with a fixed suffix.
                    if (hrc.fgwX().ContainsKey(pageId)) {
                        writer.f2iK(fraD.xraI.qESJ(152), string.Concat((string)hrc.fgwX()[pageId], fraD.xraI.qESJ(71792)), false, false);
                    }
                    
                    break;
                }
                
                case DataType.Image: {
                    writer.OF6y(fraD.xraI.qESJ(289530), false);
                    ufv.Qfh.fi0 innerScope = writer.h2ix();
                    
                    try {
                        IEnumerator<string> enumerator = hrc.uga1.GetEnumerator();
                        
                        try {
                            while (enumerator.MoveNext()) {
                                string key = enumerator.Current;
                                // For each key in the context's uga1 collection, a field of that
                                // name is written with the value Sgwi returns for the image's key
                                // and that key. The image is fetched again on every pass.
                                Yl3.ImageAsset source = d.GetImage();
                                writer.f2iK(key, hrc.Sgwi(source.GetKey(), key), false, false);
                            }
                        }
                        finally {
                            if (enumerator != null) {
                                enumerator.Dispose();
                            }
                        }
                    }
                    finally {
                        innerScope.Dispose();
                    }
                    
                    break;
                }
                
                // Expression cells reuse P2bq with this writer and context, so their output has
                // the same layout as a standalone literal-text expression.
                case DataType.Expression: {
                    writer.OF6y(fraD.xraI.qESJ(286658), false);
                    P2bq(d.GetStringLiteral(), a, b);
                    break;
                }
            }
        }
        finally {
            scope.Dispose();
        }
    }
    
    /// <summary>
    /// Lowercases only the first character; for example, "ViewId" becomes "viewId". An empty string
    /// throws IndexOutOfRangeException at the indexer.
    /// </summary>
    private static string LowerFirstChar(object a) {
        char first = char.ToLower(((string)a)[0]);
        return string.Concat(first.ToString(), ((string)a).Substring(1));
    }
    
    public static string Q2bl(this object a) {
        return LowerFirstChar(a);
    }
    
    /// <summary>
    /// Calls Lraj.eraw.uYtZJ6 before anything else, then fills J2bR with 35 property names.
    /// </summary>
    static DRk() {
        Lraj.eraw.uYtZJ6();
        var properties = new BGc.IGt<PName>();
        properties.Add(PName.FONT_NAME);
        properties.Add(PName.FONT_SIZE);
        properties.Add(PName.BOLD);
        properties.Add(PName.ITALIC);
        properties.Add(PName.UNDERLINE);
        properties.Add(PName.HORIZONTAL_ALIGNMENT);
        properties.Add(PName.VERTICAL_ALIGNMENT);
        properties.Add(PName.FORE_GROUND_FILL);
        properties.Add(PName.BASE_STYLE);
        properties.Add(PName.LINE_SPACING);
        properties.Add(PName.CHARACTER_SPACING);
        properties.Add(PName.IX_STYLES);
        properties.Add(PName.OPACITY);
        properties.Add(PName.FILL);
        properties.Add(PName.TEXT_SHADOW);
        properties.Add(PName.STRIKETHROUGH);
        properties.Add(PName.LETTER_CASE);
        properties.Add(PName.PADDING_LEFT);
        properties.Add(PName.PADDING_TOP);
        properties.Add(PName.PADDING_RIGHT);
        properties.Add(PName.PADDING_BOTTOM);
        properties.Add(PName.LOCATION);
        properties.Add(PName.SIZE);
        properties.Add(PName.VISIBLE);
        properties.Add(PName.PLACED);
        properties.Add(PName.ROTATION);
        properties.Add(PName.BORDER_WIDTH);
        properties.Add(PName.BORDER_FILL);
        properties.Add(PName.LINE_PATTERN);
        properties.Add(PName.CORNER_RADIUS);
        properties.Add(PName.OUTER_SHADOW);
        properties.Add(PName.INNER_SHADOW);
        properties.Add(PName.IMAGE);
        properties.Add(PName.IMAGE_FILTER);
        properties.Add(PName.MASTER_VIEW);
        J2bR = properties;
    }
    
    /// <summary>
    /// Returns true until stlT holds a non-null value.
    /// </summary>
    internal static bool GtlF() {
        return stlT == null;
    }
}
}
