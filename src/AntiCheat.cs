/*
 * Wraps bool, int and string values so each instance holds them as the char array made by the
 * EncryptChar or EncryptString extensions, decoding them through DecryptChar or DecryptString on
 * every read. AntiCheatInt and AntiCheatString return AntiCheatBool from their comparisons.
 * AntiCheatBool defines true, false, & and | so those results can drive if statements and
 * short-circuit && and ||. Every arithmetic, concatenation or logical operator decodes its
 * operands and builds a new instance through a constructor, so each result is encoded afresh.
 */
using System;
using UnityEngine;

/// <summary>
/// Three-state flag where -1 is null, 0 false and 1 true; the constructor accepts any int, and a
/// value outside those three is neither IsNull, IsFalse nor IsTrue.
/// </summary>
public struct AntiCheatBool
{
    public static readonly AntiCheatBool Null = new AntiCheatBool(-1);
    public static readonly AntiCheatBool False = new AntiCheatBool(0);
    public static readonly AntiCheatBool True = new AntiCheatBool(1);

    private char[] EncryptValue;

    private int RawValue;

    public AntiCheatBool(int Value)
    {
        this.RawValue = Value;
        this.EncryptValue = ((long)this.RawValue).EncryptChar();
    }

    public bool IsNull => (this.Value == -1);

    public bool IsFalse => (this.Value == 0);

    public bool IsTrue => (this.Value == 1);

    /// <summary>
    /// Decodes EncryptValue with DecryptChar and narrows it to int; every property and operator of
    /// this struct reads through here.
    /// </summary>
    public int Value => (int)EncryptValue.DecryptChar();

    public static implicit operator AntiCheatBool(bool x) => new AntiCheatBool(x ? 1 : 0);

    public static explicit operator bool(AntiCheatBool x) => (x.Value == 1);

    /// <summary>
    /// Together with operator false and the &amp; and | overloads, this lets x &amp;&amp; y compile
    /// as false(x) ? x : x &amp; y. For Null, false(x) is false because -1 is not 0, so &amp; runs
    /// and yields False. Null also fails true(x), so if (Null) skips its branch.
    /// </summary>
    public static bool operator true(AntiCheatBool x) => (x.Value == 1);

    public static bool operator false(AntiCheatBool x) => (x.Value == 0);

    public static AntiCheatBool operator !=(AntiCheatBool x, AntiCheatBool y) => (x.Value != y.Value ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator !=(AntiCheatBool x, bool y) => x != new AntiCheatBool(y ? 1 : 0);

    public static AntiCheatBool operator !=(bool x, AntiCheatBool y) => new AntiCheatBool(x ? 1 : 0) != y;

    public static AntiCheatBool operator ==(AntiCheatBool x, AntiCheatBool y) => (x.Value == y.Value ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator ==(AntiCheatBool x, bool y) => x == new AntiCheatBool(y ? 1 : 0);

    public static AntiCheatBool operator ==(bool x, AntiCheatBool y) => new AntiCheatBool(x ? 1 : 0) == y;

    /// <summary>
    /// Only a stored 0 gives True, so !Null is False and both Null and its negation are falsy in an
    /// if.
    /// </summary>
    public static AntiCheatBool operator !(AntiCheatBool x) => (x.Value == 0 ? AntiCheatBool.True : AntiCheatBool.False);

    /// <summary>
    /// Each operand counts as 1 only when its Value is exactly 1, then the bits are ANDed: True
    /// &amp; Null gives 1 &amp; 0 = 0, so False.
    /// </summary>
    public static AntiCheatBool operator &(AntiCheatBool x, AntiCheatBool y) => ((((x.Value == 1) ? 1 : 0) & ((y.Value == 1) ? 1 : 0)) == 1 ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator &(AntiCheatBool x, bool y) => x & new AntiCheatBool(y ? 1 : 0);

    public static AntiCheatBool operator &(bool x, AntiCheatBool y) => new AntiCheatBool(x ? 1 : 0) & y;

    /// <summary>
    /// Results are only ever True or False, never Null; False | Null is False since neither Value
    /// is 1.
    /// </summary>
    public static AntiCheatBool operator |(AntiCheatBool x, AntiCheatBool y) => ((x.Value == 1 || y.Value == 1) ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator |(AntiCheatBool x, bool y) => x | new AntiCheatBool(y ? 1 : 0);

    public static AntiCheatBool operator |(bool x, AntiCheatBool y) => new AntiCheatBool(x ? 1 : 0) | y;

    /// <summary>
    /// An AntiCheatBool compares by decoded Value; a boxed bool matches true against IsTrue and
    /// false against IsFalse, so Null equals neither bool.
    /// </summary>
    public override bool Equals(object obj)
    {
        bool result;
        if (ReferenceEquals(this, obj))
        {
            result = true;
        }
        else
        {
            if (obj is AntiCheatBool)
            {
                AntiCheatBool other = (AntiCheatBool)obj;
                result = (other.Value == this.Value);
            }
            else
            {
                if (obj is bool)
                {
                    result = (bool)obj ? this.IsTrue : this.IsFalse;
                }
                else
                {
                    result = false;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Hashes the decoded Value rather than the array, keeping hashes in step with Equals between
    /// AntiCheatBool instances.
    /// </summary>
    public override int GetHashCode() => this.Value.GetHashCode();

    /// <summary>
    /// Anything that is neither -1 nor 1 prints FALSE, so new AntiCheatBool(5) shows FALSE although
    /// IsFalse is false.
    /// </summary>
    public override string ToString() => IsNull ? "N/A" : IsTrue ? "TRUE" : "FALSE";
}

public struct AntiCheatInt
{
    public static readonly AntiCheatInt Null = new AntiCheatInt(-1);
    /// <summary>
    /// A default(AntiCheatInt) never ran the constructor, so Defined is false and the || returns
    /// true before Value is decoded; a constructed -1 also reads as null, so it cannot be told
    /// apart from Null.
    /// </summary>
    public bool IsNull => (!this.Defined || this.Value == -1);
    public int Value => (int)EncryptValue.DecryptChar();
    private char[] EncryptValue;
    private bool Defined;
    private int RawValue;

    public AntiCheatInt(int Value)
    {
        this.RawValue = Value;
        this.EncryptValue = ((long)this.RawValue).EncryptChar();
        this.Defined = true;
    }

    public static implicit operator AntiCheatInt(int x) => new AntiCheatInt(x);

    public static explicit operator int(AntiCheatInt x) => x.Value;

    public static AntiCheatInt operator +(AntiCheatInt x) => x;

    /// <summary>
    /// Negation and the arithmetic below run in int; in an unchecked context overflow wraps, so
    /// int.MaxValue + 1 gives int.MinValue, and that wrapped result is what gets encoded.
    /// </summary>
    public static AntiCheatInt operator -(AntiCheatInt x) => new AntiCheatInt(-x.Value);

    public static AntiCheatInt operator +(AntiCheatInt x, AntiCheatInt y) => new AntiCheatInt(x.Value + y.Value);

    public static AntiCheatInt operator +(AntiCheatInt x, int y) => new AntiCheatInt(x.Value + y);

    public static AntiCheatInt operator +(int x, AntiCheatInt y) => new AntiCheatInt(x + y.Value);

    public static AntiCheatInt operator -(AntiCheatInt x, AntiCheatInt y) => new AntiCheatInt(x.Value - y.Value);

    public static AntiCheatInt operator -(AntiCheatInt x, int y) => new AntiCheatInt(x.Value - y);

    public static AntiCheatInt operator -(int x, AntiCheatInt y) => new AntiCheatInt(x - y.Value);

    public static AntiCheatInt operator *(AntiCheatInt x, AntiCheatInt y) => new AntiCheatInt(x.Value * y.Value);

    public static AntiCheatInt operator *(AntiCheatInt x, int y) => new AntiCheatInt(x.Value * y);

    public static AntiCheatInt operator *(int x, AntiCheatInt y) => new AntiCheatInt(x * y.Value);

    /// <summary>
    /// Division and remainder follow int rules: they truncate toward zero, so 7 / 2 gives 3 and -7
    /// / 2 gives -3, and a zero divisor throws DivideByZeroException.
    /// </summary>
    public static AntiCheatInt operator /(AntiCheatInt x, AntiCheatInt y) => new AntiCheatInt(x.Value / y.Value);

    public static AntiCheatInt operator /(AntiCheatInt x, int y) => new AntiCheatInt(x.Value / y);

    public static AntiCheatInt operator /(int x, AntiCheatInt y) => new AntiCheatInt(x / y.Value);

    public static AntiCheatInt operator %(AntiCheatInt x, AntiCheatInt y) => new AntiCheatInt(x.Value % y.Value);

    /// <summary>
    /// Comparisons return AntiCheatBool rather than bool, so they can sit directly in an if or be
    /// combined with &amp;&amp; and || through AntiCheatBool's true and false operators.
    /// </summary>
    public static AntiCheatBool operator !=(AntiCheatInt x, AntiCheatInt y) => (x.Value != y.Value ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator !=(AntiCheatInt x, int y) => (x.Value != y ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator !=(int x, AntiCheatInt y) => (x != y.Value ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator ==(AntiCheatInt x, AntiCheatInt y) => (x.Value == y.Value ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator ==(AntiCheatInt x, int y) => (x.Value == y ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator ==(int x, AntiCheatInt y) => (x == y.Value ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator >(AntiCheatInt x, AntiCheatInt y) => (x.Value > y.Value ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator >(AntiCheatInt x, int y) => (x.Value > y ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator >(int x, AntiCheatInt y) => (x > y.Value ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator <(AntiCheatInt x, AntiCheatInt y) => (x.Value < y.Value ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator <(AntiCheatInt x, int y) => (x.Value < y ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator <(int x, AntiCheatInt y) => (x < y.Value ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator >=(AntiCheatInt x, AntiCheatInt y) => (x.Value >= y.Value ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator >=(AntiCheatInt x, int y) => (x.Value >= y ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator >=(int x, AntiCheatInt y) => (x >= y.Value ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator <=(AntiCheatInt x, AntiCheatInt y) => (x.Value <= y.Value ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator <=(AntiCheatInt x, int y) => (x.Value <= y ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator <=(int x, AntiCheatInt y) => (x <= y.Value ? AntiCheatBool.True : AntiCheatBool.False);

    public override bool Equals(object obj) => Value.Equals(obj);

    public override int GetHashCode() => this.Value.GetHashCode();

    public override string ToString() => this.Value.ToString();
}

/// <summary>
/// Wraps a string in encoded form; Value decodes it on every read.
/// </summary>
public struct AntiCheatString
{
    private char[] EncryptValue;
    private bool Defined;
    private string RawValue;
    public string Value => EncryptValue.DecryptString();

    public AntiCheatString(string Value)
    {
        this.RawValue = Value;
        this.EncryptValue = this.RawValue.EncryptString();
        this.Defined = true;
    }

    public static implicit operator AntiCheatString(string value) => new AntiCheatString(value);

    public static explicit operator string(AntiCheatString x) => x.Value;

    /// <summary>
    /// Concatenation yields a plain string, which the implicit conversion above turns back into a
    /// newly encoded AntiCheatString.
    /// </summary>
    public static AntiCheatString operator +(AntiCheatString x, AntiCheatString y) => (x.Value + y.Value);

    public static AntiCheatString operator +(AntiCheatString x, string y) => (x.Value + y);

    public static AntiCheatString operator +(string x, AntiCheatString y) => (x + y.Value);

    /// <summary>
    /// Compares decoded strings with string's ordinal, case-sensitive == and returns AntiCheatBool
    /// like the other wrappers.
    /// </summary>
    public static AntiCheatBool operator !=(AntiCheatString x, AntiCheatString y) => (x.Value != y.Value ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator !=(AntiCheatString x, string y) => (x.Value != y ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator !=(string x, AntiCheatString y) => (x != y.Value ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator ==(AntiCheatString x, AntiCheatString y) => (x.Value == y.Value ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator ==(AntiCheatString x, string y) => (x.Value == y ? AntiCheatBool.True : AntiCheatBool.False);

    public static AntiCheatBool operator ==(string x, AntiCheatString y) => (x == y.Value ? AntiCheatBool.True : AntiCheatBool.False);
    public override bool Equals(object obj) => Value.Equals(obj);

    public override int GetHashCode() => this.Value.GetHashCode();

    public override string ToString() => this.Value.ToString();
}
