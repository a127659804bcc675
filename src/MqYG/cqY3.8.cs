/*
 * Part of the cqY3 editor class. Two public methods run a shared refresh sequence and then raise a
 * pair of events, where the J15P arguments of the first event can stop the second. KqnU records
 * one edit as before and after snapshots of the paragraph list, the selection tuple and the start
 * paragraph's Mqhd result. BqnA opens that recording scope and eqnM closes it; closing adds the
 * record to the editor's Dqtt. The static constructor fills Dqto with a fixed set of keys.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using DqMf;
using dqhE;
using eVaz;
using fVnE;
using GVn3;
using Size2D = global::Geometry.Size2D;
using M1kH;
using NqHr;
using O155;
using XqYU;
using YVS5;

namespace MqYG
{
	public partial class cqY3 : jqMQ, GqHx, aVnY, sVnG, IDisposable
    {
		static cqY3()
        {
			dLvA.DLvO.MTTr();
            Dqto = new[] {
                    AxKeys.Delete,
                    AxKeys.Left, AxKeys.Right, AxKeys.Up, AxKeys.Down, AxKeys.End, AxKeys.Escape, AxKeys.Home
                };
        }

		/// <summary>
		/// Mirrors CFV2 but uses Rq36(true) and HqYP, and it dereferences bqGx().Root without a
		/// null check, so both must be non-null when it is called.
		/// </summary>
		public void CFVJ()
		{
			Rq36(true);
			if (mqwL())
			{
				HqYP(rq3a());
			}
			eqYQ();
			bqGx().Root.MLkv(Dq3m());

			var args = new J15P(false);
			AqtJ.Raise(this, args);
			// If a handler made q154() true, yqt2 is not raised.
			if (args.q154())
			{
				return;
			}

			yqt2.Raise(this, EventArgs.Empty);
		}

		public bool CFV2()
        {
			Rq36(false);
			if (mqwL())
			{
				yqY5(rq3a());
			}
			eqYQ();
			var j = bqGx();
			if (!(j == null || j.Root == null)) j.Root.MLkv(Dq3m());

			// When AqdI is already set, the method returns true before opening the QVS4 scope or
			// raising any event. The delegate passed to QVS4 is the only code here that writes
			// AqdI.
			if (AqdI) return true;
			using (dVSP.QVS4(delegate (bool a) {
				AqdI = a;
			}, false))
			{
				var args = new J15P(false);
				kqtz.Raise(this, args);
				// Returns true after raising yqtp only when no kqtz handler made q154() true.
				// Otherwise bqw8, if present, is started and the method returns false.
				if (!args.q154())
				{
					yqtp.Raise(this, EventArgs.Empty);
					return true;
				}
				bqw8?.Start();
				return false;
			}
		}

		/// <summary>
		/// Mutable struct, so setters called on a copy leave the original unchanged.
		/// </summary>
		private struct iqvJ
		{
			private V1k9 axPar;
			private Size2D layout;
			private oqhG par;

			public readonly V1k9 Yqv2() => axPar;
			public void Qqvp(V1k9 a) => axPar = a;
			public readonly Size2D Dqnx() => layout;
			public void qqnr(Size2D a) => layout = a;
			public readonly oqhG JqnN() => par;
			public void Vqnc(oqhG a) => par = a;
		}

        private class KqnU
        {
            private IDisposable editScope;
            private List<oqhG> parsBefore;
            private List<oqhG> parsAfter;
            private oqhG startPar;
            private V1k9 startParBefore;
            private V1k9 startParAfter;
            private (MqY1, int, MqY1, int) selectionBefore;
            private (MqY1, int, MqY1, int) selectionAfter;

            public IDisposable SqnO(cqY3 editor, oqhG startPar)
            {
                editor.RqYX();
                editor.zqtF = this;
                sqnL(mVap.lVD1<oqhG>(editor.Data.Paragraphs));
                aqnt((editor.bqt6, editor.QqtP, editor.Eqt5, editor.Wqt4));
                // Taken before Pqhw, so it holds the pre-edit value; the matching after value is
                // taken only after bqht, inside the dispose action.
                V1k9 startParAxPar = startPar.Mqhd(null, false, null, false);
                startPar.Pqhw();
                // Runs on dispose: fills the after fields, calls dqoo on the start paragraph, adds
                // this record to editor.Dqtt and clears the zqtF that SqnO set to this.
                return new dVSP(() =>
                {
                    startPar.bqht();
                    sqnh((editor.bqt6, editor.QqtP, editor.Eqt5, editor.Wqt4));
                    V1k9 endParAxPar = startPar.Mqhd(null, false, null, false);
                    kqnj(startPar);
                    HqnB(startParAxPar);
                    WqnG(endParAxPar);
                    oqn9(mVap.lVD1<oqhG>(editor.Data.Paragraphs));
                    editor.Data.dqoo(startPar);
                    editor.Dqtt.Add(this);
                    editor.zqtF = null;
                }, null);
            }

            public void BqnA(cqY3 a, oqhG b)
            {
                a.rqtd.Clear();
                editScope = SqnO(a, b);
            }

            public void eqnM()
            {
                // Throws NullReferenceException if BqnA has not run first or if eqnM is called
                // twice, because editScope is nulled here.
                editScope.Dispose();
                editScope = null;
            }

			public List<oqhG> Xqnq() => parsBefore;
			public void sqnL(List<oqhG> a) => parsBefore = a;
			public List<oqhG> Uqns() => parsAfter;
			public void oqn9(List<oqhG> a) => parsAfter = a;
			public oqhG CqnT() => startPar;
			public void kqnj(oqhG a) => startPar = a;
			public V1k9 lqni() => startParBefore;
			public void HqnB(V1k9 a) => startParBefore = a;
			public V1k9 aqn3() => startParAfter;
			public void WqnG(V1k9 a) => startParAfter = a;
			public (MqY1, int, MqY1, int) Nqnw() => selectionBefore;
			public void aqnt((MqY1, int, MqY1, int) a) => selectionBefore = a;
			public (MqY1, int, MqY1, int) Lqnm() => selectionAfter;
			public void sqnh((MqY1, int, MqY1, int) a) => selectionAfter = a;
		}

        private enum CharType
        {
            LetterOrNumber,
            Punctuation,
            Whitespace,
            Other
        }

        private enum MatrixContext
        {
            DrawingControlToPage
        }

        public enum ParOperation
        {
            Edit,
            Delete,
            Add
        }

        private enum SetSelectionMode
        {
            Left, Right, LeftChar, RightChar, Up, Down, LeftWord, RightWord, Home, End, First, All, Last, AbsoluteLeading, Range
        }
	}
}
