-- prc_ptv_mantenimiento_tomafisica (clsTomaFisica): tomas fisicas (conteos) de existencias.
-- Sentencias: INSERT (conteo de una unidad: intIdDei trae su registro de existencias, INV_ID, cuya existencia actual
-- pasa a ser intReal), INSERT_LOTE (conteo de un lote: intIdDei trae el DEI_ID; el lote pasa a intReal unidades y su
-- registro cambia en la misma diferencia). Ambas guardan sistema, real, diferencia y costo enviados y devuelven el TFI_ID.
-- Sentencias elegidas para los metodos que reciben la sentencia:
--   funSelect: SELECT, los conteos hechos entre datFechaInicio y datFechaFin en la bodega intIdBog, por usuario y codigo
--     (intReal, el tipo de codigo: 1 codigo de barras, otro valor codigo SAP); texto vacio o id 0 no filtra.
--   funSelectTipo: SELECT_TIPO, las bodegas activas de la empresa donde contar.
DELIMITER //
CREATE PROCEDURE prc_ptv_mantenimiento_tomafisica(
    IN varSentencia VARCHAR(50),
    IN intEmpID INT,
    IN datFechaInicio DATETIME,
    IN datFechaFin DATETIME,
    IN intIdBog INT,
    IN varUsuarioCrea VARCHAR(50),
    IN varCodigo VARCHAR(50),
    IN intReal INT,
    IN intPruID INT,
    IN intSistema INT,
    IN intDiferencia DECIMAL(18,4),
    IN decCosto DECIMAL(18,4),
    IN intEstado INT,
    IN intIdDei INT)
BEGIN
    DECLARE intInvID INT;
    DECLARE intBogID INT;
    DECLARE varLote VARCHAR(50);
    DECLARE intLote INT;
    CASE
    WHEN varSentencia = 'SELECT' THEN
        SELECT m.MAR_DESCRIPCION, p.PRD_DESCRIPCION AS PRD_PRODUCTO, DATE_FORMAT(t.TFI_FECHA_PROCESO, '%d/%m/%Y %H:%i') AS TFI_FECHA_PROCESOSTR,
               t.TFI_STOCK_SISTEMA, t.TFI_STOCK_REAL, t.TFI_DIFERENCIA, t.TFI_COSTO, t.TFI_USUARIO_CREA AS TFI_USUARIO_MODIFICA,
               p.PRD_TIPO_PERCHA, p.PRD_TIPO_BANDEJA
        FROM ptv_toma_fisica t
        JOIN ptv_producto_unidad u ON u.PRU_ID = t.PRU_ID
        JOIN ptv_producto p ON p.PRD_ID = u.PRD_ID
        LEFT JOIN ptv_marca m ON m.MAR_ID = p.MAR_ID
        WHERE t.TFI_EMP_ID = intEmpID AND DATE(t.TFI_FECHA_PROCESO) BETWEEN DATE(datFechaInicio) AND DATE(datFechaFin)
          AND (IFNULL(intIdBog, 0) = 0 OR t.TFI_BOG_ID = intIdBog)
          AND IFNULL(t.TFI_USUARIO_CREA, '') LIKE CONCAT('%', IFNULL(varUsuarioCrea, ''), '%')
          AND IFNULL(IF(intReal = 1, p.PRD_CODIGO_BARRAS, p.PRD_CODIGO), '') LIKE CONCAT('%', IFNULL(varCodigo, ''), '%')
        ORDER BY t.TFI_ID;
    WHEN varSentencia = 'SELECT_TIPO' THEN
        SELECT BOG_ID, BOG_DESCRIPCION FROM ptv_bodega WHERE BOG_EMP_ID = intEmpID AND BOG_ESTADO = 1 ORDER BY BOG_DESCRIPCION;
    WHEN varSentencia IN ('INSERT', 'INSERT_LOTE') THEN
        IF varSentencia = 'INSERT' THEN
            SET intInvID = intIdDei;
            UPDATE ptv_inventario SET INV_EXISTENCIA_ACTUAL = intReal, INV_USUARIO_MODIFICA = varUsuarioCrea, INV_FECHA_MODIFICA = NOW()
            WHERE INV_ID = intInvID AND INV_EMP_ID = intEmpID;
        ELSE
            SELECT i.BOG_ID, d.DEI_LOTE, d.DEI_CANTIDAD INTO intBogID, varLote, intLote
            FROM ptv_det_inventario d JOIN ptv_inventario i ON i.INV_ID = d.INV_ID WHERE d.DEI_ID = intIdDei AND i.INV_EMP_ID = intEmpID;
            CALL prc_ptv_mover_lote(intEmpID, intPruID, intBogID, varLote, intReal - intLote, varUsuarioCrea, NULL, NULL, NULL, NULL, NULL, 0, 0, intInvID);
        END IF;
        INSERT INTO ptv_toma_fisica (TFI_EMP_ID, PRU_ID, TFI_BOG_ID, DEI_ID, TFI_FECHA_PROCESO, TFI_STOCK_SISTEMA, TFI_STOCK_REAL,
            TFI_DIFERENCIA, TFI_COSTO, TFI_ESTADO, TFI_USUARIO_CREA)
        VALUES (intEmpID, intPruID, (SELECT BOG_ID FROM ptv_inventario WHERE INV_ID = intInvID), IF(varSentencia = 'INSERT_LOTE', intIdDei, NULL),
            NOW(), intSistema, intReal, intDiferencia, decCosto, intEstado, varUsuarioCrea);
        SELECT LAST_INSERT_ID() AS TFI_ID;
    ELSE
        CALL prc_sentencia_desconocida('prc_ptv_mantenimiento_tomafisica', varSentencia);
    END CASE;
END //
DELIMITER ;
