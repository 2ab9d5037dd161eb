/*
 * xUnit tests that pin the firm check codes and the collection rules. A primary firm gives the
 * same code for its long form and for a shortened, upper-case form. An additional firm gives the
 * same code with or without leading zeros on the customer number. Missing or too long values are
 * refused, a collection takes one primary firm, and serialization keeps the firms.
 */
using System;
using System.Collections;
using Intuit.Application.ProSeries.FirmInfo;
using Xunit;

public class FirmInfoTests
{
    static AdditionalFirm Jones()
    {
        return new AdditionalFirm("Jones Tax Service", "400 Oak Ave", "Madison", "WI", "53703");
    }

    [Fact]
    public void PrimaryFirmCheckCodeIgnoresPunctuationAndCase()
    {
        PrimaryFirm firm = new PrimaryFirm("Smith & Sons, Inc.", "12 Main St.", "Springfield", "IL", "62701");
        Assert.Equal(54550L, firm.GetHashCode());
        // This firm differs in case, punctuation and the length of name, address and city, yet the
        // expected code is the same 54550.
        Assert.Equal(54550L, new PrimaryFirm("SMITH", "12-MAIN", "SPRIN", "il", "62701").GetHashCode());
    }

    [Fact]
    public void AdditionalFirmCheckCodePadsAShortCustomerNumber()
    {
        Assert.Equal(1174750200L, Jones().GetHashCode("12345"));
        // The ten-digit, zero-padded customer number must give the same code as the five-digit
        // one.
        Assert.Equal(1174750200L, Jones().GetHashCode("0000012345"));
    }

    [Fact]
    public void AdditionalFirmRefusesMissingValues()
    {
        Assert.Throws<ArgumentNullException>(() => Jones().GetHashCode(null));
        Assert.Throws<ArgumentException>(() => Jones().GetHashCode(""));
        // Eleven digits is refused, so ten is the longest customer number these tests accept.
        Assert.Throws<ArgumentException>(() => Jones().GetHashCode("12345678901"));
        // An empty field gives ArgumentException and a null field gives ArgumentNullException,
        // already in the constructor.
        Assert.Throws<ArgumentException>(() => new AdditionalFirm("Jones", "400 Oak Ave", "", "WI", "53703"));
        Assert.Throws<ArgumentNullException>(() => new AdditionalFirm("Jones", null, "Madison", "WI", "53703"));
    }

    [Fact]
    public void CollectionHoldsOnePrimaryFirm()
    {
        FirmCollection firms = new FirmCollection();
        firms.Add(new PrimaryFirm("Smith", "12 Main", "Springfield", "IL", "62701"));
        firms.Add(Jones());
        // The same additional firm may be added twice and counts twice; a second primary firm
        // throws and leaves the first one in place.
        firms.Add(Jones());
        Assert.Throws<ArgumentException>(() => firms.Add(new PrimaryFirm("Other", "1 Elm", "Salem", "OR", "97301")));
        Assert.Equal("Smith", firms.GetPrimaryFirm().Name);
        Assert.Equal(2, firms.GetAdditionalFirms().Count);
        Assert.Equal(3, firms.Count);
    }

    [Fact]
    public void SerializeThenDeserializeKeepsTheFirms()
    {
        FirmCollection firms = new FirmCollection();
        // The additional firm is added first, so the test also shows the primary firm is still
        // found after the round trip.
        firms.Add(Jones());
        firms.Add(new PrimaryFirm("Smith & Sons, Inc.", "12 Main St.", "Springfield", "IL", "62701"));

        FirmCollection loaded = FirmCollection.Deserialize(firms.Serialize());

        Assert.Equal(54550L, loaded.GetPrimaryFirm().GetHashCode());
        Assert.Equal("Springfield", loaded.GetPrimaryFirm().City);
        IList additional = loaded.GetAdditionalFirms();
        AdditionalFirm jones = Assert.IsType<AdditionalFirm>(Assert.Single(additional));
        Assert.Equal("Jones Tax Service", jones.Name);
        Assert.Equal("53703", jones.Zip);
        Assert.Equal(1174750200L, jones.GetHashCode("12345"));
        // An empty document is refused with ArgumentException rather than read as an empty
        // collection.
        Assert.Throws<ArgumentException>(() => FirmCollection.Deserialize(""));
    }
}
