/*
 * Stand-in for the native billing-control tool lecletc.dll (OControl.leclc), which can't be had.
 * leclc reads the pre-processed RSF-ACE file and writes, in the folder drep:
 *  - ficfacttemp (RSF_FACT_ANO.TXT): one line a record of type A, B, C, 0, 1, 2 or 8, in input
 *    order: the input's type character, then the record OAnonymisation.CreaAno reads through
 *    OFmt_RAFAELA: counter (8), type (PRIEJ, PRIJF, PRIEV, PRIPP, PRIPS, PRIZD), FINESS (9),
 *    entry number (15), then the type's data with blanks where the age or the delays go;
 *  - erreur.TXT: its control messages (an A record leaving before it enters).
 * Returns 0, or non-zero when a file can't be read or written.
 * Paths come in Windows form: backslashes are turned into slashes.
 */
#include <stdio.h>
#include <string.h>

#define LG 4096

static void chemin_unix(char *dst, size_t n, const char *dossier, const char *nom)
{
    size_t i;
    snprintf(dst, n, "%s%s", dossier, nom);
    for (i = 0; dst[i]; i++)
        if (dst[i] == '\\') dst[i] = '/';
}

/* Copies len characters of src from pos into dst, blanks past the end of src. */
static void extraire(char *dst, const char *src, int pos, int len)
{
    int lg = (int)strlen(src), i;
    for (i = 0; i < len; i++)
        dst[i] = pos + i < lg ? src[pos + i] : ' ';
    dst[len] = '\0';
}

/* Date ddMMyyyy as yyyyMMdd, to compare. */
static void date_triable(char *dst, const char *src, int pos)
{
    char d[9];
    extraire(d, src, pos, 8);
    snprintf(dst, 9, "%.4s%.2s%.2s", d + 4, d + 2, d);
}

int leclc(const char *drep, const char *ficfacture, const char *ficfacttemp, const char *letter)
{
    static const int delais_zd[] = { 45, 66, 87, 108, 129 };
    char chemin[LG], ligne[LG], r[LG], champ[LG], entree[9], sortie[9];
    FILE *fe, *fs, *ferr;
    long compteur = 0, num_ligne = 0;
    int i;
    (void)letter;

    for (i = 0; ficfacture[i] && i < LG - 1; i++)
        chemin[i] = ficfacture[i] == '\\' ? '/' : ficfacture[i];
    chemin[i] = '\0';
    if (!(fe = fopen(chemin, "r"))) return 1;
    chemin_unix(chemin, sizeof chemin, drep, ficfacttemp);
    if (!(fs = fopen(chemin, "w"))) { fclose(fe); return 2; }
    chemin_unix(chemin, sizeof chemin, drep, "erreur.TXT");
    if (!(ferr = fopen(chemin, "w"))) { fclose(fe); fclose(fs); return 3; }

    while (fgets(ligne, sizeof ligne, fe)) {
        const char *type;
        int a;
        ligne[strcspn(ligne, "\r\n")] = '\0';
        num_ligne++;
        if (strlen(ligne) == 59) continue; /* heading */
        switch (ligne[0]) {
        case 'A': type = "PRIEJ"; break;
        case 'B': type = "PRIJF"; break;
        case 'C': type = "PRIEV"; break;
        case '0': type = "PRIPP"; break;
        case '1': case '2': type = "PRIPS"; break;
        case '8': type = "PRIZD"; break;
        default: continue;
        }
        a = ligne[0] == 'A';
        compteur++;
        snprintf(r, sizeof r, "%08ld%s", compteur, type);
        extraire(champ, ligne, 1, 9);                       /* FINESS */
        strcat(r, champ);
        extraire(champ, ligne, a ? 39 : 37, 9);             /* entry number, on 15 */
        strcat(r, champ);
        strcat(r, "      ");
        if (a) {
            strcat(r, "   ");                               /* age */
            extraire(champ, ligne, 19, 1);                  /* sex */
            strcat(r, champ);
            extraire(champ, ligne, 100, 5);                 /* postal code */
            strcat(r, champ);
            extraire(champ, ligne, 105, 105);               /* rest of the stay */
            strcat(r, champ);

            date_triable(entree, ligne, 84);
            date_triable(sortie, ligne, 92);
            if (strcmp(sortie, entree) < 0) {
                extraire(champ, ligne, 39, 9);
                fprintf(ferr, "Ligne %ld A %s Date de sortie antérieure à la date d'entrée\n", num_ligne, champ);
            }
        } else if (ligne[0] == '8') {
            extraire(champ, ligne, 50, 8);                  /* act code */
            strcat(r, champ);
            memset(r + 45, ' ', 105);                       /* blanks, delays included: 150 in all */
            r[150] = '\0';
            for (i = 0; i < 5; i++) {                       /* the dates, each after its delay */
                extraire(champ, ligne, 66 + 18 * i, 8);
                memcpy(r + delais_zd[i] + 5, champ, 8);
            }
        } else {
            strcat(r, "     ");                             /* delay */
            extraire(champ, ligne, 46, (int)strlen(ligne) > 143 ? (int)strlen(ligne) - 46 : 97);
            strcat(r, champ);
        }
        fprintf(fs, "%c%s\n", ligne[0], r);
    }
    fclose(fe);
    fclose(fs);
    fclose(ferr);
    return 0;
}
