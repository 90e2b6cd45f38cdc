namespace BravoNor.Social
{
    public enum HeroesPresenceKey
    {
        KeepPreviousPresence,

        //Default used when removing a presence state, or overall when trying to clear the presence of a state. Immediate set calls.
        Default,

        Busy,
        
        //Collection: User is browsing the Collection
        Collection,

        //DeckEditor: User is modifying a deck
        DeckEditor,

        // Game Presence States
        GamePve,
        GamePvePlant,
        GamePveZombie,
        GamePvp,
        GamePvpCasual,
        GamePvpRanked,

        //LandingScreen: User is viewing the landing screen
        LandingScreen,
        
        //PvpSelectScreen: User is viewing the PvP game mode select screen
        PvpSelectScreen,

        //OpeningPacks: User is opening one or many packs
        OpeningPacks,

        // EndOfGameRewardFlow: User is viewing EoG reward flow
        EndOfGameRewardFlow,

        // Store: User is viewing the store view/screen/popup
        Store,

        // EventHub: User is viewing the Event Hub
        EventHub,
    }
}
