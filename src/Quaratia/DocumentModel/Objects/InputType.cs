/*
 * Twenty-three input kinds numbered 0 to 22 in declared order; Text is 0 and the default, and
 * inserting a member shifts all later numbers.
 */
using System;

namespace Quaratia.DocumentModel.Objects
{
	public enum InputType
	{
		Text,
		Password,
		Email,
		Number,
		Phone,
		Url,
		Search,
		Checkbox,
		Radio,
		Button,
		Submit,
		Reset,
		File,
		Hidden,
		Image,
		Datetime,
		DatetimeLocal,
		Date,
		Month,
		Time,
		Week,
		Range,
		Color
	}
}
