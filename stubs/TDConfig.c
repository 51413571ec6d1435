/*
 * Stand-in for the product's native config library (TDConfig.dll), which this machine lacks.
 * It reads the agent config named by the last argument as an INI file from the folder named by
 * TD_CONFIG_DIR, the way GetPrivateProfileString and GetPrivateProfileInt read an INI file.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s))
        s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1]))
        *--end = '\0';
    return s;
}

/* Copies the value of section/key into value (of len bytes); returns 1 when found. */
static int find_value(const char *section, const char *key, const char *config, char *value, size_t len)
{
    char path[4096], line[4096];
    const char *dir = getenv("TD_CONFIG_DIR");
    int in_section = 0, found = 0;
    FILE *f;

    snprintf(path, sizeof path, "%s/%s", dir ? dir : ".", config);
    f = fopen(path, "r");
    if (f == NULL)
        return 0;
    while (!found && fgets(line, sizeof line, f) != NULL) {
        char *s = trim(line), *eq;
        if (*s == '[') {
            char *close = strchr(s, ']');
            if (close != NULL)
                *close = '\0';
            in_section = strcasecmp(trim(s + 1), section) == 0;
        } else if (in_section && (eq = strchr(s, '=')) != NULL) {
            *eq = '\0';
            if (strcasecmp(trim(s), key) == 0) {
                snprintf(value, len, "%s", trim(eq + 1));
                found = 1;
            }
        }
    }
    fclose(f);
    return found;
}

unsigned int TDGetPrivateProfileString(const char *section, const char *key, const char *def,
                                       char *buf, unsigned int size, const char *config)
{
    char value[4096];
    if (size == 0)
        return 0;
    if (!find_value(section, key, config, value, sizeof value))
        snprintf(value, sizeof value, "%s", def ? def : "");
    snprintf(buf, size, "%s", value);
    return (unsigned int)strlen(buf);
}

unsigned int TDGetPrivateProfileInt(const char *section, const char *key, int def, const char *config)
{
    char value[4096];
    if (!find_value(section, key, config, value, sizeof value))
        return (unsigned int)def;
    return (unsigned int)strtol(value, NULL, 10);
}
