/*
 * Stand-in for Windows' kernel32 profile functions, which IniFile calls through
 * DllImport("kernel32"): GetPrivateProfileString and WritePrivateProfileString on
 * "[section]" / "key=value" files, section and key names compared without case.
 * Paths come in Windows form: backslashes are turned into slashes.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define MAX_LIGNES 4096
#define LG_LIGNE 1024

static void chemin_unix(const char *src, char *dst, size_t n)
{
    size_t i;
    for (i = 0; src[i] && i + 1 < n; i++)
        dst[i] = src[i] == '\\' ? '/' : src[i];
    dst[i] = '\0';
}

static char *rogner(char *s)
{
    char *fin;
    while (isspace((unsigned char)*s)) s++;
    fin = s + strlen(s);
    while (fin > s && isspace((unsigned char)fin[-1])) *--fin = '\0';
    return s;
}

/* Reads the file's lines; returns their count, or -1 when the file can't be opened. */
static int lire_lignes(const char *fichier, char lignes[][LG_LIGNE])
{
    char chemin[4096];
    int n = 0;
    FILE *f;
    chemin_unix(fichier, chemin, sizeof chemin);
    f = fopen(chemin, "r");
    if (!f) return -1;
    while (n < MAX_LIGNES && fgets(lignes[n], LG_LIGNE, f)) {
        lignes[n][strcspn(lignes[n], "\r\n")] = '\0';
        n++;
    }
    fclose(f);
    return n;
}

/* Index of the line "[section]", or -1. */
static int chercher_section(char lignes[][LG_LIGNE], int n, const char *section)
{
    char tmp[LG_LIGNE];
    int i;
    for (i = 0; i < n; i++) {
        char *l;
        strcpy(tmp, lignes[i]);
        l = rogner(tmp);
        if (l[0] == '[' && l[strlen(l) - 1] == ']') {
            l[strlen(l) - 1] = '\0';
            if (strcasecmp(rogner(l + 1), section) == 0) return i;
        }
    }
    return -1;
}

/* Index of the line "key=..." in the section starting at debut, or -1; *fin gets the section's end. */
static int chercher_cle(char lignes[][LG_LIGNE], int n, int debut, const char *cle, int *fin, char *valeur)
{
    char tmp[LG_LIGNE];
    int i, trouve = -1;
    for (i = debut + 1; i < n; i++) {
        char *l, *egal;
        strcpy(tmp, lignes[i]);
        l = rogner(tmp);
        if (l[0] == '[') break;
        egal = strchr(l, '=');
        if (trouve < 0 && egal) {
            *egal = '\0';
            if (strcasecmp(rogner(l), cle) == 0) {
                trouve = i;
                if (valeur) strcpy(valeur, rogner(egal + 1));
            }
        }
    }
    *fin = i;
    return trouve;
}

int GetPrivateProfileString(const char *section, const char *cle, const char *defaut,
                            char *tampon, int taille, const char *fichier)
{
    static char lignes[MAX_LIGNES][LG_LIGNE];
    char valeur[LG_LIGNE];
    const char *resultat = defaut ? defaut : "";
    int n, s, fin;

    if (taille <= 0) return 0;
    n = lire_lignes(fichier, lignes);
    if (n >= 0 && (s = chercher_section(lignes, n, section)) >= 0
        && chercher_cle(lignes, n, s, cle, &fin, valeur) >= 0)
        resultat = valeur;

    strncpy(tampon, resultat, taille - 1);
    tampon[taille - 1] = '\0';
    return (int)strlen(tampon);
}

long WritePrivateProfileString(const char *section, const char *cle, const char *valeur, const char *fichier)
{
    static char lignes[MAX_LIGNES + 2][LG_LIGNE];
    char chemin[4096];
    int n, s, k, fin, i;
    FILE *f;

    n = lire_lignes(fichier, lignes);
    if (n < 0) n = 0;
    if (n >= MAX_LIGNES) return 0;

    s = chercher_section(lignes, n, section);
    if (s < 0) {
        snprintf(lignes[n++], LG_LIGNE, "[%s]", section);
        s = n - 1;
    }
    k = chercher_cle(lignes, n, s, cle, &fin, NULL);
    if (k < 0) {
        /* new key: after the section's last non-blank line */
        while (fin - 1 > s && rogner(strcpy(lignes[MAX_LIGNES + 1], lignes[fin - 1]))[0] == '\0') fin--;
        memmove(lignes[fin + 1], lignes[fin], (size_t)(n - fin) * LG_LIGNE);
        n++;
        k = fin;
    }
    snprintf(lignes[k], LG_LIGNE, "%s=%s", cle, valeur ? valeur : "");

    chemin_unix(fichier, chemin, sizeof chemin);
    f = fopen(chemin, "w");
    if (!f) return 0;
    for (i = 0; i < n; i++) fprintf(f, "%s\r\n", lignes[i]);
    fclose(f);
    return 1;
}
