/*
 * Converts values between domain types (brushes, style collections, shadows, effects, points,
 * sizes, arrow and alignment pairs, bounding boxes, image sources, list info, fonts, rects,
 * versions, colours, attributed strings) and the generic value type jO6I.xO6V, mostly as keyed
 * qOZB.iOZi maps. mAq3 is the encode entry point and WAqQ<T> the decode entry point; both pick a
 * converter by type. Attributed strings are serialized to streams, stored into attribute sets by
 * NALy, and read back by EALq through TALL. Two pieces of static state are shared: the yALd flag,
 * which decides how mALM checks and wraps span links and is cleared by Dqxp.Dispose, and LALm, a
 * lazily built default link style.
 */
using System ;
using System.Collections.Generic ;
using System.IO;
using Quaratia.Constants;
using Quaratia.Platform;

namespace DAqb
{
	public static partial class rAqj
	{
		/// <summary>
		/// Returns its input unchanged, so any conversion of coordinates happens in the cast to
		/// jO6I.xO6V that follows each call.
		/// </summary>
		public static double kAqi(this double value)
		{
			return value;
		}

		/// <summary>
		/// The object must already be a jO6I.xO6V; the double comes from that type's explicit
		/// conversion.
		/// </summary>
		public static double bAqB(this object value)
		{
			return (double)(jO6I.xO6V)value;
		}

		/// <summary>
		/// Tries a direct YOPF.mOPL conversion first. If that gives null, enums are stored as their
		/// int value after the option-dependent remapping in CAqh. Any other value goes to the type
		/// dispatch in TAqt.
		/// </summary>
		public static jO6I.xO6V mAq3<T>(T value, object options, PName property)
		{
			YOPF.mOPL result = YOPF.mOPL.xOPs(value);
			if (result != null)
			{
				return result;
			}
			if (value.GetType().IsEnum)
			{
				return rAqj.CAqh(YOPF.mOPL.Create((int)(object)value), property, options);
			}
			bool flag = rAqj.IAqo(options);
			return rAqj.TAqt<T>(value, flag);
		}

		/// <summary>
		/// Type tests run in order and the first match wins. When flag is true, an effect is not
		/// encoded here and falls through the remaining tests. Unsupported types give null.
		/// </summary>
		private static jO6I.xO6V TAqt<T>(T value, bool flag)
		{
			gAlY.qAlB brush = value as gAlY.qAlB;
			if (brush != null)
			{
				return rAqj.BALx(brush, flag);
			}
			DOZ1.SOZy styles = value as DOZ1.SOZy;
			if (styles != null)
			{
				return rAqj.nAqJ(styles);
			}
			Dast.Effects.Shadow entries = value as Dast.Effects.Shadow;
			if (entries != null)
			{
				return rAqj.LALN(entries);
			}
			yAZN.mAZg effect = value as yAZN.mAZg;
			if (effect != null && !flag)
			{
				return rAqj.WALV(effect);
			}
			if (value is global::Quaratia.Geometry.Vector2D point)
			{
				return rAqj.eAqD(point);
			}
			if (value is global::Geometry.Size2D size)
			{
				return rAqj.QAqR(size);
			}
			if (value is LinkStyles.ArrowPair alignment)
			{
				return rAqj.YAqv(alignment);
			}
			if (value is global::Alignment.AlignmentPair textAlignment)
			{
				return rAqj.tAqn(textAlignment);
			}
			if (value is BAW8.BoundingBox margins)
			{
				return rAqj.IAqW(margins);
			}
			if (value is SOWk.CacheableImageSource text)
			{
				return rAqj.OAqZ(text);
			}
			if (value is DAAo.LAAh listInfo)
			{
				return rAqj.nAqu(listInfo);
			}
			return null;
		}

		/// <summary>
		/// Remaps enum values only when the options flag is set. The unsigned subtraction is true
		/// only for IMAGE_LEFT and the member right after it, because smaller values wrap to a
		/// large uint. For example, IMAGE_LEFT with 3 becomes 0 and IMAGE_REPEAT with 6 becomes 4;
		/// every other pair is returned unchanged.
		/// </summary>
		private static YOPF.mOPL CAqh(this object value, PName property, object options)
		{
			if (rAqj.IAqo(options))
			{
				if ((uint)(property - PName.IMAGE_LEFT) <= 1U)
				{
					if ((int)(YOPF.mOPL)value == 3)
					{
						return (YOPF.mOPL)0;
					}
				}
				else if (property == PName.IMAGE_REPEAT)
				{
					if ((int)(YOPF.mOPL)value == 6)
					{
						return (YOPF.mOPL)4;
					}
				}
			}
			return (YOPF.mOPL)value;
		}

		/// <summary>
		/// Null options means false; otherwise options must be a hOS0.ProjectObjectReference, or
		/// the cast throws.
		/// </summary>
		private static bool IAqo(object options)
		{
			return options != null && ((hOS0.ProjectObjectReference)options).ROSl();
		}

		/// <summary>
		/// A value that is already an mOPL decodes itself with the version. Otherwise the decoder
		/// is chosen by T: brushes also match subclasses, and every other type must match exactly.
		/// Brush, style, shadow and effect decoders receive the version. An unlisted T gives
		/// default(T), and map-based decoders throw if value is not a qOZB.iOZi.
		/// </summary>
		public static T WAqQ<T>(object value, object version)
		{
			YOPF.mOPL mopl = value as YOPF.mOPL;
			if (mopl != null)
			{
				return mopl.nOPH<T>((tV0a.TV0l)version);
			}
			Type typeFromHandle = typeof(T);
			Type type = typeof(gAlY.qAlB);
			if (typeFromHandle == type || typeFromHandle.IsSubclassOf(type))
			{
				return (T)(object)rAqj.gALr(value, version);
			}
			if (typeFromHandle == typeof(DOZ1.SOZy))
			{
				return (T)(object)rAqj.NAq2(value, version);
			}
			if (typeFromHandle == typeof(Dast.Effects.Shadow))
			{
				return (T)(object)rAqj.qALc((qOZB.iOZi)value, version);
			}
			if (typeFromHandle == typeof(yAZN.mAZg))
			{
				return (T)(object)rAqj.IALI((qOZB.iOZi)value, version);
			}
			if (typeFromHandle == typeof(global::Quaratia.Geometry.Vector2D))
			{
				return (T)(object)rAqj.IAqC(value);
			}
			if (typeFromHandle == typeof(global::Geometry.Size2D))
			{
				return (T)(object)rAqj.TAq6(value);
			}
			if (typeFromHandle == typeof(LinkStyles.ArrowPair))
			{
				return (T)(object)rAqj.BAqe((qOZB.iOZi)value);
			}
			if (typeFromHandle == typeof(global::Alignment.AlignmentPair))
			{
				return (T)(object)rAqj.sAq0((qOZB.iOZi)value);
			}
			if (typeFromHandle == typeof(BAW8.BoundingBox))
			{
				return (T)(object)rAqj.gAqX((qOZB.iOZi)value);
			}
			if (typeFromHandle == typeof(SOWk.CacheableImageSource))
			{
				return (T)(object)rAqj.XAqS(value, true);
			}
			if (typeFromHandle == typeof(DAAo.LAAh))
			{
				return (T)(object)rAqj.hAqK(value);
			}
			return default(T);
		}

		/// <summary>
		/// Stores the Start and End enums as ints under two keys.
		/// </summary>
		private static qOZB.iOZi YAqv(LinkStyles.ArrowPair value)
		{
			return new qOZB.iOZi
			{
				{
					lLQ0.ELQe.ULf1(423368),
					(jO6I.xO6V)(int)value.Start
				},
				{
					lLQ0.ELQe.ULf1(423382),
					(jO6I.xO6V)(int)value.End
				}
			};
		}

		/// <summary>
		/// The horizontal key is the same lookup nALO uses for a paragraph's horizontal alignment.
		/// </summary>
		private static jO6I.xO6V tAqn(global::Alignment.AlignmentPair value)
		{
			qOZB.iOZi iOZi = new qOZB.iOZi();
			iOZi.Add(lLQ0.ELQe.ULf1(266734), (jO6I.xO6V)(int)value.Horizontal);
			iOZi.Add(lLQ0.ELQe.ULf1(266776), (jO6I.xO6V)(int)value.Vertical);
			return iOZi;
		}

		/// <summary>
		/// Builds the same four-entry map, with the same keys, as the public RAqP.
		/// </summary>
		private static qOZB.iOZi IAqW(BAW8.BoundingBox margins)
		{
			return new qOZB.iOZi
			{
				{
					lLQ0.ELQe.ULf1(62102),
					(jO6I.xO6V)margins.Left.kAqi()
				},
				{
					lLQ0.ELQe.ULf1(62690),
					(jO6I.xO6V)margins.Top.kAqi()
				},
				{
					lLQ0.ELQe.ULf1(62072),
					(jO6I.xO6V)margins.Right.kAqi()
				},
				{
					lLQ0.ELQe.ULf1(62708),
					(jO6I.xO6V)margins.Bottom.kAqi()
				}
			};
		}

		/// <summary>
		/// The hash is written in both branches. An empty source stores only the hash; a non-empty
		/// one also stores its SOXM() data, wrapped in vOe8.LOe4, and its content type.
		/// </summary>
		public static qOZB.iOZi OAqZ(this SOWk.CacheableImageSource text)
		{
			if (text.IsEmpty())
			{
				return new qOZB.iOZi
				{
					{
						lLQ0.ELQe.ULf1(423408),
						(jO6I.xO6V)(object)text.GetHash()
					}
				};
			}
			return new qOZB.iOZi
			{
				{
					lLQ0.ELQe.ULf1(423392),
					(jO6I.xO6V)new vOe8.LOe4(text.SOXM())
				},
				{
					lLQ0.ELQe.ULf1(276268),
					(jO6I.xO6V)(object)text.GetContentType()
				},
				{
					lLQ0.ELQe.ULf1(423408),
					(jO6I.xO6V)(object)text.GetHash()
				}
			};
		}

		/// <summary>
		/// The X and Y keys are the ones MAqk uses for a rect's Left and Top.
		/// </summary>
		public static qOZB.iOZi eAqD(this global::Quaratia.Geometry.Vector2D point)
		{
			return new qOZB.iOZi
			{
				{
					lLQ0.ELQe.ULf1(30624),
					(jO6I.xO6V)point.X.kAqi()
				},
				{
					lLQ0.ELQe.ULf1(30630),
					(jO6I.xO6V)point.Y.kAqi()
				}
			};
		}

		/// <summary>
		/// nALO also uses this to store each paragraph's ListInfo.
		/// </summary>
		public static qOZB.iOZi nAqu(this DAAo.LAAh listInfo)
		{
			return new qOZB.iOZi
			{
				{
					lLQ0.ELQe.ULf1(423420),
					(jO6I.xO6V)listInfo.IndentLevel
				},
				{
					lLQ0.ELQe.ULf1(423446),
					(jO6I.xO6V)(int)listInfo.ListType
				}
			};
		}

		/// <summary>
		/// value must be an eAhI.tAhV; the map holds family, weight, style as an int, stretch, and
		/// oAof.
		/// </summary>
		public static qOZB.iOZi jAql(this object value)
		{
			eAhI.tAhV font = (eAhI.tAhV)value;
			return new qOZB.iOZi
			{
				{
					lLQ0.ELQe.ULf1(374780),
					(jO6I.xO6V)(object)font.Family
				},
				{
					lLQ0.ELQe.ULf1(374796),
					(jO6I.xO6V)font.Weight
				},
				{
					lLQ0.ELQe.ULf1(34646),
					(jO6I.xO6V)(int)font.Style
				},
				{
					lLQ0.ELQe.ULf1(374812),
					(jO6I.xO6V)font.Stretch
				},
				{
					lLQ0.ELQe.ULf1(73560),
					(jO6I.xO6V)(object)font.oAof
				}
			};
		}

		/// <summary>
		/// Stores Left and Top under the point keys from eAqD, and Width and Height under the size
		/// keys from QAqR.
		/// </summary>
		public static qOZB.iOZi MAqk(this global::Geometry.Rect rect)
		{
			return new qOZB.iOZi
			{
				{
					lLQ0.ELQe.ULf1(30624),
					(jO6I.xO6V)rect.Left.kAqi()
				},
				{
					lLQ0.ELQe.ULf1(30630),
					(jO6I.xO6V)rect.Top.kAqi()
				},
				{
					lLQ0.ELQe.ULf1(98704),
					(jO6I.xO6V)rect.Width.kAqi()
				},
				{
					lLQ0.ELQe.ULf1(98718),
					(jO6I.xO6V)rect.Height.kAqi()
				}
			};
		}

		public static qOZB.iOZi QAqR(this global::Geometry.Size2D size)
		{
			return new qOZB.iOZi
			{
				{
					lLQ0.ELQe.ULf1(98704),
					(jO6I.xO6V)size.Width.kAqi()
				},
				{
					lLQ0.ELQe.ULf1(98718),
					(jO6I.xO6V)size.Height.kAqi()
				}
			};
		}

		public static qOZB.iOZi RAqP(this BAW8.BoundingBox margins)
		{
			return new qOZB.iOZi
			{
				{
					lLQ0.ELQe.ULf1(62102),
					(jO6I.xO6V)margins.Left.kAqi()
				},
				{
					lLQ0.ELQe.ULf1(62690),
					(jO6I.xO6V)margins.Top.kAqi()
				},
				{
					lLQ0.ELQe.ULf1(62072),
					(jO6I.xO6V)margins.Right.kAqi()
				},
				{
					lLQ0.ELQe.ULf1(62708),
					(jO6I.xO6V)margins.Bottom.kAqi()
				}
			};
		}

		/// <summary>
		/// value must be a tV0a.TV0l; UALU uses the resulting four-part map as the version stamp.
		/// </summary>
		public static qOZB.iOZi kAq4(this object value)
		{
			tV0a.TV0l version = (tV0a.TV0l)value;
			return new qOZB.iOZi
			{
				{
					lLQ0.ELQe.ULf1(423466),
					(jO6I.xO6V)version.Major
				},
				{
					lLQ0.ELQe.ULf1(423480),
					(jO6I.xO6V)version.Minor
				},
				{
					lLQ0.ELQe.ULf1(3032),
					(jO6I.xO6V)version.Build
				},
				{
					lLQ0.ELQe.ULf1(414422),
					(jO6I.xO6V)version.Revision
				}
			};
		}

		/// <summary>
		/// For versions older than xIFu.xIFS.aIsq, the whole value is decoded at once through FOul.
		/// Newer data is a map whose keys are cast to string and whose values are each converted to
		/// UO8i.zO8b, kept in the map's enumeration order.
		/// </summary>
		private static DOZ1.SOZy NAq2(object value, object version)
		{
			if ((tV0a.TV0l)version < xIFu.xIFS.aIsq)
			{
				return new DOZ1.SOZy(POuZ.UOuX.FOul<UO8i.zO8b>(value));
			}
			qOZB.iOZi iOZi = (qOZB.iOZi)value;
			return new DOZ1.SOZy(eVaz.mVap.Select<KeyValuePair<eO6M.RO6A, jO6I.xO6V>, ValueTypes.ValuePair<string, UO8i.zO8b>>((IEnumerable<KeyValuePair<eO6M.RO6A, jO6I.xO6V>>)iOZi, (KeyValuePair<eO6M.RO6A, jO6I.xO6V> x) => new ValueTypes.ValuePair<string, UO8i.zO8b>((string)x.Key, x.Value.wO6y<UO8i.zO8b>())));
		}

		/// <summary>
		/// Paired with TAqz: the int from TAB8 is what TAqz turns back into a colour through wAB5.
		/// </summary>
		public static int WAqp(this KABK.fABu color)
		{
			return color.TAB8();
		}

		public static KABK.fABu TAqz(this object value)
		{
			return KABK.fABu.wAB5((int)(jO6I.xO6V)value);
		}

		/// <summary>
		/// With no context given, global::Geometry.Rect.Unit is used. Only the two type names tested here are
		/// supported; any other stored brush gives null, not an exception.
		/// </summary>
		public static gAlY.qAlB LALg(object value, NA5v.GA5f context = null)
		{
			if (context == null)
			{
				context = (NA5v.GA5f)global::Geometry.Rect.Unit;
			}
			// value must be a wORE.RORG, or this cast throws.
			string text = ((wORE.RORG)value).TypeName;
			if (text == lLQ0.ELQe.ULf1(308620))
			{
				return new global::QuaratiaRP.QMc4(((xAsb.uAsj)value).Color);
			}
			if (text == lLQ0.ELQe.ULf1(308726))
			{
				qAkw.xAkE gradient = new qAkw.xAkE();
				nAsF.TAsL source = (nAsF.TAsL)value;
				source.DAFJ();
				gradient.eAkf(source.OAss());
				foreach (eAsN.hAsg stop in source.NAF2())
				{
					gradient.wAlX(new AAl4.DAl5(stop.LAsI(), stop.BAsU()));
				}
				// The context, Rect.Unit by default, is applied only after the start from OAss and
				// all the stops have been added.
				gradient.DAkm(context);
				return gradient;
			}
			return null;
		}

		/// <summary>
		/// Copies by serializing through FAL1 and loading the stream back under the new owner.
		/// </summary>
		public static c17M.P17A Copy(this object attrString, object owner)
		{
			return rAqj.TALL(rAqj.FAL1(attrString), owner);
		}

		/// <summary>
		/// Writes three attributes: the plain Text, the serialized string, and the serialized form
		/// of M179()'s result.
		/// </summary>
		public static void NALy(this object attrString, object attributes)
		{
			G1Ch.m1Cm target = (G1Ch.m1Cm)attributes;
			target.Q1CZ(lLQ0.ELQe.ULf1(79278), ((c17M.P17A)attrString).Text);
			target.Q1CZ(lLQ0.ELQe.ULf1(423988), rAqj.FAL1(attrString));
			target.Q1CZ(lLQ0.ELQe.ULf1(424014), rAqj.FAL1(((c17M.P17A)attrString).M179()));
		}

		/// <summary>
		/// Serializes with a null owner. TALL seeks back to the start of a seekable stream before
		/// reading, so callers do not need to rewind the stream this returns.
		/// </summary>
		public static Stream FAL1(this object attrString)
		{
			return wORE.RORG.HORo(new TALo.AALh((cOam.GOad)null, (c17M.P17A)attrString), false);
		}

		/// <summary>
		/// The version stamp comes from hIFR when the options flag is set (the same test as IAqo)
		/// and from rIFl otherwise. Every paragraph is then converted by nALO.
		/// </summary>
		public static qOZB.iOZi UALU(this object text, hOS0.ProjectObjectReference options = null)
		{
			qOZB.iOZi iOZi = new qOZB.iOZi();
			qOZB.iOZi iOZi2 = iOZi;
			string key = lLQ0.ELQe.ULf1(4998);
			tV0a.TV0l tv0l;
			if (options != null && options.ROSl())
			{
				tv0l = xIFu.xIFS.hIFR();
			}
			else
			{
				tv0l = xIFu.xIFS.rIFl();
			}
			iOZi2.Add(key, (jO6I.xO6V)tv0l.kAq4());
			iOZi.Add(lLQ0.ELQe.ULf1(375366), (jO6I.xO6V)new ValueModel.ValueList(eVaz.mVap.Select<e1af.C1aQ, jO6I.xO6V>(((e1ao.x1ah)text).Paragraphs, new LVaf.gVah<e1af.C1aQ, jO6I.xO6V>(rAqj.nALO))));
			return iOZi;
		}

		/// <summary>
		/// The same value is cast both to a paragraph, for its formatting, and to p1a0.e1ae, for
		/// its Inlines; each inline is converted by FALA.
		/// </summary>
		private static jO6I.xO6V nALO(object value)
		{
			e1af.C1aQ paragraph = (e1af.C1aQ)value;
			qOZB.iOZi iOZi = new qOZB.iOZi();
			iOZi.Add(lLQ0.ELQe.ULf1(424056), (jO6I.xO6V)(int)paragraph.Wrapping);
			iOZi.Add(lLQ0.ELQe.ULf1(375486), (jO6I.xO6V)(int)paragraph.Trimming);
			iOZi.Add(lLQ0.ELQe.ULf1(266734), (jO6I.xO6V)(int)paragraph.HorizontalAlignment);
			iOZi.Add(lLQ0.ELQe.ULf1(267050), (jO6I.xO6V)paragraph.LineSpacing.kAqi());
			iOZi.Add(lLQ0.ELQe.ULf1(55622), (jO6I.xO6V)paragraph.ListInfo.nAqu());
			iOZi.Add(lLQ0.ELQe.ULf1(375452), (jO6I.xO6V)new ValueModel.ValueList((IEnumerable<jO6I.xO6V>)eVaz.mVap.Select<p1a0.e1ae, qOZB.iOZi>(((p1a0.e1ae)value).Inlines, new LVaf.gVah<p1a0.e1ae, qOZB.iOZi>(rAqj.FALA))));
			return iOZi;
		}

		/// <summary>
		/// Runs encode themselves and spans go to mALM. Any other inline gives null as its list
		/// element.
		/// </summary>
		private static qOZB.iOZi FALA(object value)
		{
			U1an.D1av run = value as U1an.D1av;
			if (run != null)
			{
				return run.nLCF();
			}
			g1kx.e1az span = value as g1kx.e1az;
			if (span != null)
			{
				return rAqj.mALM(span);
			}
			return null;
		}

		/// <summary>
		/// Recursive: a span's own inlines go back through FALA, so nested spans give nested maps.
		/// </summary>
		private static qOZB.iOZi mALM(object value)
		{
			g1kx.e1az span = (g1kx.e1az)value;
			bool valid;
			// With the flag set, the link must already be an InternalObjectReference. Without it,
			// the link must be a wORE.RORG and is wrapped in a new reference below. A link of the
			// wrong type throws before any map is built.
			if (rAqj.WALY())
			{
				valid = span.U1kN() is QOuy.InternalObjectReference;
			}
			else
			{
				valid = span.U1kN() is wORE.RORG;
			}
			if (!valid)
			{
				throw new Exception(lLQ0.ELQe.ULf1(424076));
			}
			qOZB.iOZi iOZi = new qOZB.iOZi();
			iOZi.Add(lLQ0.ELQe.ULf1(95358), (jO6I.xO6V)(object)lLQ0.ELQe.ULf1(424164));
			qOZB.iOZi iOZi2 = iOZi;
			string key = lLQ0.ELQe.ULf1(108920);
			QOuy.InternalObjectReference link;
			if (!rAqj.WALY())
			{
				link = new QOuy.InternalObjectReference((wORE.RORG)span.U1kN());
			}
			else
			{
				link = (QOuy.InternalObjectReference)span.U1kN();
			}
			iOZi2.Add(key, (jO6I.xO6V)link);
			iOZi.Add(lLQ0.ELQe.ULf1(375452), (jO6I.xO6V)new ValueModel.ValueList((IEnumerable<jO6I.xO6V>)eVaz.mVap.Select<J1aX.q1aW, qOZB.iOZi>((IEnumerable<J1aX.q1aW>)((J1aX.q1aW)value).Inlines, new LVaf.gVah<J1aX.q1aW, qOZB.iOZi>(rAqj.FALA))));
			return iOZi;
		}

		/// <summary>
		/// With a null owner, only the attribute that NALy fills from M179() is read. With an
		/// owner, the serialized string is tried first, then two further keys. If no stream is
		/// found, the stored text is parsed at 96.0, and if that attribute is also absent the
		/// result is null.
		/// </summary>
		public static c17M.P17A EALq(object attributes, object owner)
		{
			G1Ch.m1Cm source = (G1Ch.m1Cm)attributes;
			Stream stream;
			if ((cOam.GOad)owner == null)
			{
				stream = (Stream)source.H1Cf(lLQ0.ELQe.ULf1(424014));
			}
			else
			{
				stream = (Stream)source.H1Cf(lLQ0.ELQe.ULf1(423988));
				if (stream == null)
				{
					stream = (Stream)source.H1Cf(lLQ0.ELQe.ULf1(424236));
				}
				if (stream == null)
				{
					stream = (Stream)source.H1Cf(lLQ0.ELQe.ULf1(424284));
				}
			}
			if (stream != null)
			{
				return rAqj.TALL(stream, owner);
			}
			string text = (string)source.H1Cf(lLQ0.ELQe.ULf1(424326));
			if (text == null)
			{
				return null;
			}
			return B12G.C123.O127().FL2v().HL2A(text, 96.0);
		}

		/// <summary>
		/// A non-seekable stream is read from its current position. A loader result of type
		/// jO6I.xO6V is decoded by lALF; otherwise the source is read again through IORQ and its
		/// AttributedString is returned.
		/// </summary>
		private static c17M.P17A TALL(object source, object owner)
		{
			Stream stream = (Stream)source;
			if (stream.CanSeek)
			{
				stream.Seek(0L, SeekOrigin.Begin);
			}
			object obj = fO0g.YO0r.Load(source, 96.0, false);
			if (obj is jO6I.xO6V)
			{
				return rAqj.lALF((jO6I.xO6V)obj, owner);
			}
			return ((TALo.AALh)wORE.RORG.IORQ(source, owner)).AttributedString;
		}

		private static bool WALY()
		{
			return rAqj.yALd;
		}

		private static void FAL3(bool value)
		{
			rAqj.yALd = value;
		}

		/// <summary>
		/// Builds the style on first use and caches it in LALm: underlined, filled with the KA3L
		/// colour, and given an empty style collection.
		/// </summary>
		public static CO4U.gO41 zALE()
		{
			CO4U.gO41 style = rAqj.LALm;
			if (style != null)
			{
				return style;
			}
			UO8i.zO8b linkStyle = new UO8i.zO8b((cOam.GOad)null, lLQ0.ELQe.ULf1(424510), false);
			linkStyle.Underline = true;
			linkStyle.ForeGroundFill = new global::QuaratiaRP.QMc4(KABK.fABu.KA3L());
			linkStyle.LOp6(new DOZ1.SOZy());
			rAqj.LALm = linkStyle;
			return linkStyle;
		}

		/// <summary>
		/// Replaces the cached link style; a null value makes the next zALE call build a fresh one.
		/// </summary>
		public static void eALw(object value)
		{
			rAqj.LALm = (CO4U.gO41)value;
		}

		/// <summary>
		/// value must convert to a string. Only three strings are recognised, and any other string
		/// throws with that text appended to the message.
		/// </summary>
		public static AxStringAlignment XALB(object value)
		{
			string text = (string)(jO6I.xO6V)value;
			if (text == lLQ0.ELQe.ULf1(62086))
			{
				return AxStringAlignment.Center;
			}
			if (text == lLQ0.ELQe.ULf1(424554))
			{
				return AxStringAlignment.Far;
			}
			if (text == lLQ0.ELQe.ULf1(424564))
			{
				return AxStringAlignment.Near;
			}
			throw new Exception(lLQ0.ELQe.ULf1(424576) + text);
		}

		/// <summary>
		/// Read through WALY to choose how mALM checks and wraps span links.
		/// </summary>
		private static bool yALd;

		/// <summary>
		/// Cache for zALE, set lazily by zALE or directly by eALw.
		/// </summary>
		private static CO4U.gO41 LALm;

		/// <summary>
		/// Creating this type does not touch the flag; only Dispose clears it, so it can end a
		/// flagged section in a using block.
		/// </summary>
		public class Dqxp : IDisposable
		{
			public void Dispose()
			{
				rAqj.FAL3(false);
			}
		}
	}
}
