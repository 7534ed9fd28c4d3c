/*
 * Checks the arithmetic, comparison and string form of ScienceNum using small values whose results
 * can be worked by hand.
 */
using Xunit;

public class ScienceNumTests
{
    /// <summary>
    /// Mixed signs take the difference and the sign of the larger size, as in 5 + -8 = -3.
    /// </summary>
    [Theory]
    [InlineData(5, -8, "-3")]
    [InlineData(-5, 8, "3")]
    [InlineData(-5, -8, "-13")]
    [InlineData(120, 7, "127")]
    public void AddAcrossSigns(int a, int b, string sum)
    {
        Assert.Equal(sum, (new ScienceNum(a) + new ScienceNum(b)).GetString());
    }

    /// <summary>
    /// Subtracting a negative adds its size: -5 - -8 = 3.
    /// </summary>
    [Theory]
    [InlineData(100, 250, "-150")]
    [InlineData(-5, -8, "3")]
    [InlineData(250, 100, "150")]
    public void SubtractAcrossSigns(int a, int b, string difference)
    {
        Assert.Equal(difference, (new ScienceNum(a) - new ScienceNum(b)).GetString());
    }

    [Fact]
    public void MultiplyByFloatAndByScienceNum()
    {
        Assert.Equal("300", (new ScienceNum(200) * 1.5f).GetString());
        Assert.Equal("-40", (new ScienceNum(-20) * 2f).GetString());
        Assert.Equal("5535", (new ScienceNum(123) * new ScienceNum(45)).GetString());
        // 12345 × 100 = 1234500, which GetString shortens to three significant digits, 1.23E6.
        Assert.Equal("1.23E6", (new ScienceNum(12345) * new ScienceNum(100)).GetString());
        Assert.Equal("-60", (new ScienceNum(-20) * new ScienceNum(3)).GetString());
        Assert.Equal("60", (new ScienceNum(-20) * new ScienceNum(-3)).GetString());
        ScienceNum twelve = new ScienceNum(12);
        // Multiplying a value by itself through the same variable still gives 144.
        twelve.Multiply(twelve);
        Assert.Equal("144", twelve.GetString());
    }

    [Fact]
    public void AddingToADefaultValueCopiesTheOther()
    {
        ScienceNum five = new ScienceNum(5);
        // default only gives a usable receiver if ScienceNum is a struct. Adding to it yields the
        // other value, and five stays 5 after sum changes.
        ScienceNum sum = default;
        sum.Add(five);
        sum.Add(new ScienceNum(1));
        Assert.Equal("6", sum.GetString());
        Assert.Equal("5", five.GetString());
    }

    [Fact]
    public void DivisionGivesTheRatio()
    {
        Assert.Equal(0.25f, new ScienceNum(300) / new ScienceNum(1200), 3);
        Assert.Equal(2.5f, new ScienceNum(500) / new ScienceNum(200), 3);
        // Dividing by zero gives 0 instead of throwing or returning infinity.
        Assert.Equal(0f, new ScienceNum(500) / new ScienceNum(0));
    }

    [Fact]
    public void CompareBySignThenSize()
    {
        // Among negatives the smaller size is greater, so -5 beats -8. 999 is less than 1.00E4,
        // and 15000 equals 1.50E4.
        Assert.Equal(CompireResult.Greater, new ScienceNum(5).Compire(new ScienceNum(-8)));
        Assert.Equal(CompireResult.Greater, new ScienceNum(-5).Compire(new ScienceNum(-8)));
        Assert.Equal(CompireResult.Less, new ScienceNum(999).Compire(new ScienceNum("1.00E4")));
        Assert.Equal(CompireResult.Equal, new ScienceNum(15000).Compire(new ScienceNum("1.50E4")));
        Assert.True(new ScienceNum(3) < new ScienceNum(4));
        Assert.True(new ScienceNum(-5) + new ScienceNum(5) == new ScienceNum(0));
    }

    [Fact]
    public void StringsReadBack()
    {
        // 123456 loses its last three digits in the string, so 123000 and 1.23E5 compare equal.
        Assert.Equal("1.23E5", new ScienceNum(123456).GetString());
        Assert.Equal("1.23E5", new ScienceNum("1.23E5").GetString());
        Assert.True(new ScienceNum(123000) == new ScienceNum("1.23E5"));
        Assert.Equal("-120", new ScienceNum("-120").GetString());
        Assert.Equal("0", new ScienceNum("").GetString());
    }
}
