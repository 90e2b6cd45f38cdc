/*
 * Looks up one hero config by id, or lists every hero id.
 */
using System.Collections.Generic;
using BravoNor.Core.Data;

namespace BravoNor.Core.Services
{
    public interface HeroDataService
    {
        HeroConfig GetHero(string heroId);
        List<string> GetAllHeroIds();
    }
}
