namespace evriVan
{
    // Delegáty událostí uživatelských vstupů (odebírá je uiUzivVstupPanel) a projektu.

    /// <summary>Zobrazit náhled: složka náhledů a soubor náhledu.</summary>
    public delegate void ZobrazitNahled(string cestaNahled, string soubor);

    /// <summary>Chyby po přepočtu.</summary>
    public delegate void ChybyPrepocet(Chyby chyby);

    /// <summary>Změna hodnoty uživatelského vstupu.</summary>
    public delegate void ZmenaHodnoty(uiUzivVstup uv, Chyby chyby);

    /// <summary>Změna minimální velikosti řádku.</summary>
    public delegate void MinimumSizeChanged();

    /// <summary>Změna viditelnosti řádku.</summary>
    public delegate void ViditelnostZmena();

    /// <summary>Výběr hodnoty.</summary>
    public delegate void VyberHodnoty();

    /// <summary>Událost v projektu s bližší informací.</summary>
    public delegate void UdalostVProjektu(UdalostProjekt udalost, string blizsiInfo);
}
